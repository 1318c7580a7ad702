/*
 * Turns an uninterpreted action tag into a plain XMIAction and attaches it to the transition
 * currently being read, if there is one, each time the handler is constructed.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIAction = Elrevia.Together.XMIExchange.elements.XMIAction;
	using XMITransition = Elrevia.Together.XMIExchange.elements.XMITransition;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMIUninterpredActionHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIUninterpredActionHandler() : base()
		{
			myXMIElement = new XMIAction();
			XMITransition currentTransition = XMI11Import.getCurrentTransition();
			// With no current transition the action is created but linked to nothing.
			if (currentTransition != null)
			{
				currentTransition.addAction((XMIAction) myXMIElement);
			}
		}
	}
}
