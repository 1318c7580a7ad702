using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.core
{
	public partial class Loader
	{
		private ITemplateFormatter formatter = new com.elrevia.velbero.core.misc.template.TemplateFormatter(com.elrevia.velbero.apt.AptObject.CSHARP_LANGUAGE);
		
		/// <summary>
		/// Opens the file named with "--f"; without it messages go to standard output.
		/// </summary>
		private void  openLog()
		{
			if (logName != null)
				logWriter = new java.io.FileWriter(logName);
		}
		
		private void  closeLog()
		{
			if (logWriter != null)
				logWriter.close();
			logWriter = null;
		}
		
		/// <summary>
		/// Prints each message: a violation as "ID [severity N] file:line: text", the audit's data
		/// lines (the XML wrapper) as they are, to the "--f" file when one is named; any other
		/// message with its severity prefix to standard error. Quiet mode keeps errors only,
		/// "--nolog" drops those other messages. Violations suppressed in the source ($SUP-ID$)
		/// are left out.
		/// </summary>
		public virtual void  receive(IMessage message)
		{
			IAuditMessage audit = message as IAuditMessage;
			bool other = audit == null && message.getStatus() != IMessage_Fields.DATA;
			if (other && (nolog || (quietMode && message.getStatus() != SEVERITY_ERROR)))
				return ;
			if (audit != null && audit.getProperty(IAuditMessage_Fields.PROP_SUPPRESSED) != null)
				return ;
			System.String text = message.getMessage(formatter, xmlMode);
			if (audit != null && !xmlMode)
				text = audit.getAnalyzer().getId() + " [severity " + audit.getSeverity() + "] " + text;
			else if (other)
				text = prefix(message.getStatus()) + text;
			if (other)
				System.Console.Error.WriteLine(text);
			else if (logWriter != null)
				logWriter.write(text + System.Environment.NewLine);
			else
				System.Console.Out.WriteLine(text);
		}
	}
}
