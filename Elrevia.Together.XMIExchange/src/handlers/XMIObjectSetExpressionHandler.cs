/*
 * Turns an ObjectSetExpression tag into a send action whose target expression is marked with that
 * kind. The action is attached to the transition currently being read, if there is one. A new
 * action is built each time the handler is constructed, whatever the pass.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMISendAction = Elrevia.Together.XMIExchange.elements.XMISendAction;
	using XMIAction = Elrevia.Together.XMIExchange.elements.XMIAction;
	using XMIExpression = Elrevia.Together.XMIExchange.elements.XMIExpression;
	using XMITransition = Elrevia.Together.XMIExchange.elements.XMITransition;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;

public class XMIObjectSetExpressionHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIObjectSetExpressionHandler() : base()
		{
			myXMIElement = new XMISendAction();
			XMIExpression targetExpression = new XMIExpression("ObjectSetExpression");
			((XMISendAction) myXMIElement).setTargetExpression(targetExpression);

			// Null when no transition is current; the action is then still built but attached to
			// nothing.
			XMITransition currentTransition = XMI11Import.getCurrentTransition();
			if (currentTransition != null)
			{
				currentTransition.addAction((XMIAction) myXMIElement);
			}
		}
	}
}
