/*
 * Builds an operation in two passes. Pass 1 creates an XMIOperation and queues it. Pass 2 takes it
 * back in the same order and creates its model element directly under the given parent. In pass 1,
 * storeElement holds back the name and keeps it off the base handling.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIOperation = Elrevia.Together.XMIExchange.elements.XMIOperation;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using StringConverter = Elrevia.Together.XMIExchange.util.StringConverter;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMIOperationHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIOperationHandler(Entity parent) : base()
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMIOperation();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
				// Unlike the node and state handlers, the parent is used as given rather than
				// passed through findParent.
				myRwiElement = myXMIElement.createRwiElement(parent);
			}
		}


        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;"), JavaFlags(0x4)]
		public override bool storeElement(System.String localName, System.String value)
		{
			// In pass 1 the operation name is kept on the XMI element (no model element exists yet),
			// so that pass 2 makes an operation named as its class a constructor.
			if (StringImpl.equals("name", localName) && XMI11Import.getPass() == 1)
			{
				return false;
			}
			else
			{
				// All other properties in pass 1, and every property in pass 2, take the base
				// path.
				return base.storeElement(localName, value);
			}
		}
	}
}
