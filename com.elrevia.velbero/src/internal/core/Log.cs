/*
 * The engine's log: every message goes to each registered listener in the order they were added.
 * Status-and-text and template-and-values entries are turned into messages first.
 */
using com.elrevia.velbero.core;
using Message = com.elrevia.velbero.core.misc.Message;

namespace com.elrevia.velbero.@internal.core
{
	public class Log : ILog
	{
		private readonly java.util.ArrayList listeners = new java.util.ArrayList();
		private bool xml;

		public virtual bool isXML()
		{
			return xml;
		}

		public virtual void setXML()
		{
			xml = true;
		}

		public virtual void addLogListener(ILogListener listener)
		{
			if (!listeners.contains(listener))
			{
				listeners.add(listener);
			}
		}

		public virtual void removeLogListener(ILogListener listener)
		{
			listeners.remove(listener);
		}

		public virtual void log(IMessage message)
		{
			object[] receivers = listeners.toArray();
			for (int i = 0; i < receivers.Length; i++)
			{
				((ILogListener) receivers[i]).receive(message);
			}
		}

		public virtual void log(int status, string message)
		{
			log(new Message(status, message));
		}

		public virtual void log(string message, object[] values)
		{
			log(new Message(IMessage_Fields.INFO, message, values));
		}
	}
}
