/*
 * Gives a multiplicity tag a fresh XMIMultiplicity element and records the association end it
 * belongs to; no parent entity is handed to the base handler.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using XMIElement = Elrevia.Together.XMIExchange.elements.XMIElement;
	using XMIMultiplicity = Elrevia.Together.XMIExchange.elements.XMIMultiplicity;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;

	public class XMIMultiplicityHandler : XMIHandler
	{
		private XMIElement associationEnd;

        [JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIMultiplicityHandler(XMIElement xmiElement) : base()
		{
			associationEnd = xmiElement;
			myXMIElement = new XMIMultiplicity();
		}
	}
}
