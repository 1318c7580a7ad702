/*
 * Represents a tag that lies outside the project, keeping only its name in an
 * XMINotInProjectElement. It absorbs the tag's whole subtree, so nothing inside it is imported.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMINotInProjectElement = Elrevia.Together.XMIExchange.elements.XMINotInProjectElement;
	using XMIStateMachine = Elrevia.Together.XMIExchange.elements.XMIStateMachine;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

	public class XMINotInProjectElementHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMINotInProjectElementHandler(Entity parent, System.String name) : base(parent)
		{
			myXMIElement = new XMINotInProjectElement(name);
		}

		/// <summary>
		/// Returning itself for every nested start tag means no child handler is ever created, and
		/// all descendants are handled, and effectively skipped, by this handler.
		/// </summary>
		public override XMLParserHandler startElement(System.String uri, System.String localName, System.String qName)
		{
			return this;
		}
	}
}
