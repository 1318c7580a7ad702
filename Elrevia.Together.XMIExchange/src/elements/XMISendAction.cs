/*
 * Writes a UML SendAction whose signal, if an event name is given, is nested after the base action
 * content as a Signal element. The constructor sets the writer and name before init runs.
 */
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMISendAction : XMIAction
	{
		public const string SENDACTION_SIGNAL = "SendAction.signal";
		public const string SENDACTION = "SendAction";
		private XMISignal signal;

		public XMISendAction()
			: base()
		{
		}

		public XMISendAction(XMLWriter writer, string eventName)
			: base()
		{
			myWriter = writer;
			myName = "SendAction";
			((XMIAction)this).init();
			// A null or empty event name leaves signal null, so no SendAction.signal element is
			// written.
			if (eventName != null && StringImpl.length(eventName) != 0)
			{
				signal = new XMISignal(myWriter, eventName);
			}
		}

		public override void writeXMI11Content()
		{
			base.writeXMI11Content();
			if (signal != null)
			{
				myWriter.writeStartTag("UML", "SendAction.signal", true);
				signal.writeXMI11Element();
				myWriter.writeEndTag("UML", "SendAction.signal");
			}
		}
	}
}
