/*
 * Handles the transitions container of a state machine. It works either without an XMI element or
 * with the element passed in, and it drops every attribute on the tag.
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

	public class XMIStateMachineTransitionsHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateMachineTransitionsHandler(Entity parent):base(parent)
		{
			myXMIElement = null;
		}


        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateMachineTransitionsHandler(Entity parent, XMIElement xmiElement) : base(parent)
		{
			myXMIElement = xmiElement;
		}

		/// <summary>
		/// Left empty so that no attribute of the container tag reaches the base handling.
		/// </summary>
		public override void setAttribute(System.String url, System.String localName, System.String value)
		{
		}
	}
}
