/*
 * Handles a send-action tag using only inherited behaviour: the constructor passes no parent and
 * sets no XMI element.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMISendAction = Elrevia.Together.XMIExchange.elements.XMISendAction;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

public class XMISendActionHandler : XMIHandler
	{
        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMISendActionHandler() : base()
		{
		}
	}
}
