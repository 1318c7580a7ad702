/*
 * Builds a state in two passes. Pass 1 creates an XMIState from the tag name and queues it. Pass 2
 * takes it back in the same order and creates its model element under the entity returned by
 * findParent. In pass 1, storeElement also copies the kind onto the XMI element.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIState = Elrevia.Together.XMIExchange.elements.XMIState;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMIStateHandler : XMIHandler
	{
		/// <summary>
		/// Tag name given at construction; it only reaches an XMIState in pass 1, because pass 2
		/// reuses the queued element.
		/// </summary>
		private System.String stateName;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIStateHandler(Entity parent,System.String name) : base()
		{
			this.stateName = name;

			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMIState(this.stateName);
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
			 	myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}


        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;"), JavaFlags(0x4)]
		public override bool storeElement(System.String localName, System.String value)
		{
			// In pass 1 the kind is also written onto the XMIState so that it is already known
			// there. The value still goes to the base below, and the base result is returned in
			// both cases.
			if (XMI11Import.getPass() == 1 && StringImpl.equals("kind", localName) && myXMIElement != null && myXMIElement is XMIState)
			{
				((XMIState)myXMIElement).setProperty(localName, value);
			}
			bool res = base.storeElement(localName, value);
			return res;
		}
	}
}
