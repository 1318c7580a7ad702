/*
 * Audit finding tied to an analyzer, a source position and a severity. It carries automatic fixes,
 * a suppression fix and nested sub-messages.
 */
namespace com.elrevia.velbero.core.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IMessage;")]
	public interface IAuditMessage : IMessage
	{
		IAnalyzerDescriptor getAnalyzer();
		com.elrevia.velbero.apt.AptPosition getPosition();
		int getSeverity();
		void addAutoFix(AutoFix fix);
		string getMessage();
		string getMessage(bool isXml);
		AutoFix[] getAutoFixes();
		AutoFix getSuppressionFix();
		bool addSubMessage(IAuditMessage msg);
		IAuditMessage[] getSubMessages();
	}

	/// <summary>
	/// Severities run 0 to 2 from INFO to ERROR. PROP_SUPPRESSED is a key for the inherited
	/// getProperty and setProperty.
	/// </summary>
	public static class IAuditMessage_Fields
	{
		public const int SEVERITY_INFO = 0;
		public const int SEVERITY_WARNING = 1;
		public const int SEVERITY_ERROR = 2;
		public const string PROP_SUPPRESSED = "SUPPRESSED";
	}
}
