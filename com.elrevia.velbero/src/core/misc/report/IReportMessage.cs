/*
 * View of one reported finding with getters only: analyzer, severity, location by file, package,
 * type, method, line and offset, plus sub-messages.
 */
namespace com.elrevia.velbero.core.misc.report
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IReportMessage
	{
		IAnalyzerDescriptor getAnalyzer();
		string getFileName();
		string getMessage();
		string getMethodName();
		string getPackageName();
		string getProjectName();
		int getSeverity();
		int getStartLine();
		int getStartOffset();
		IReportMessage[] getSubMessages();
		string getTypeName();
	}
}
