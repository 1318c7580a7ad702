/*
 * Log that accepts messages in three forms: an IMessage, a status code with text, or a template
 * with values. It also keeps ILogListener registrations and an XML output mode.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ILog
	{
		bool isXML();
		void setXML();
		void addLogListener(ILogListener listener);
		void removeLogListener(ILogListener listener);
		void log(IMessage message);
		void log(int status, string message);
		void log(string message, object[] values);
	}
}
