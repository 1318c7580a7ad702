/*
 * Builds a node in two passes. Pass 1 creates an XMINode and queues it. Pass 2 takes the queued
 * element back and creates its model element under the entity returned by findParent for the given
 * parent.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMINode = Elrevia.Together.XMIExchange.elements.XMINode;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMINodeHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMINodeHandler(Entity parent) : base(parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMINode();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				// getXMIElementInOrder takes no key, so each pass-2 handler gets the right element
				// only if handlers are built in the same sequence as in pass 1.
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}
