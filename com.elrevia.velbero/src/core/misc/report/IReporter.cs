/*
 * Report generator that writes a report for a message list to a stream and a directory, naming the
 * filters and analyzers it requires.
 */
namespace com.elrevia.velbero.core.misc.report
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IReporter
	{
		string name();
		string description();
		string[] analyzersRequired();
		IMessageFilter[] filtersRequired();
		IParameterRegistry getParameterRegistry();
		void generate(java.io.File dir, java.io.OutputStream @out, MessageList @in, string theProjectName, JobControl jobControl);
	}
}
