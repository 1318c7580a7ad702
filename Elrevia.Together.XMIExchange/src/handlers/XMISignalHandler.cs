/*
 * Gives a signal tag a fresh XMISignal element without any pass check, so a new element is made in
 * every pass.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMISignal = Elrevia.Together.XMIExchange.elements.XMISignal;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;

	public class XMISignalHandler : XMIHandler
	{
		public XMISignalHandler() : base()
		{
			myXMIElement = new XMISignal();
		}
	}
}
