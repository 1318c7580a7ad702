/*
 * Splits system boundary setup over two import passes: pass 1 only records a new XMI element, and
 * pass 2 takes one back per handler to build the model element under the parent that findParent
 * returns.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMISystemBoundary = Elrevia.Together.XMIExchange.elements.XMISystemBoundary;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

/// <summary>
/// System boundaries are queued in pass 1 and created in pass 2 in the same order.
/// </summary>
public class XMISystemBoundaryHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMISystemBoundaryHandler(Entity parent) : base(parent)
		{
			// Handlers must be built in the same sequence in both passes, or each pass-2 handler
			// would pick up another boundary's element.
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new XMISystemBoundary();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				// No key is passed, so the element returned depends only on how many were taken
				// before.
				myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
			 	myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}
