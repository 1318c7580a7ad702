/*
 * Handles the tag that contains a namespace's owned elements. It hands the parent entity to the
 * base handler and sets no XMI element of its own.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;

	public class XMINamespaceOwnedElementHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMINamespaceOwnedElementHandler(Entity parent):base(parent)
        {
		}
		/// <summary>
		/// Left empty, so every attribute on this container tag is dropped instead of reaching the
		/// base handling.
		/// </summary>
		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
		}
	}
}
