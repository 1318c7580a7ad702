/*
 * Builds a partition in two passes. Pass 1 creates an XMIPartition and queues it. Pass 2 takes it
 * back in the same order and creates its model element under the entity returned by findParent.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIPartition = Elrevia.Together.XMIExchange.elements.XMIPartition;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

	public class XMIPartitionHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIPartitionHandler(Entity parent) : base(parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMIPartition();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
			 	// The element is matched only by position, so pass 2 must build partition handlers
			 	// in the same sequence as pass 1.
			 	myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}
