/*
 * Log message with an int status, text rendered through an ITemplateFormatter (optionally as XML),
 * an attached Throwable and string-keyed properties.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMessage
	{
		int getStatus();
		string getMessage(ITemplateFormatter m);
		string getMessage(ITemplateFormatter m, bool isXML);
		java.lang.Throwable getException();
		object getProperty(string id);
		void setProperty(string id, object value);
	}

	/// <summary>
	/// Status codes are plain sequential ints from DATA 0 to ERROR 3, not bit flags.
	/// </summary>
	public static class IMessage_Fields
	{
		public const int DATA = 0;
		public const int INFO = 1;
		public const int DEBUG = 2;
		public const int ERROR = 3;
	}
}
