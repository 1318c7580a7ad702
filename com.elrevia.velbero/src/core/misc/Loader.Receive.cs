using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.core.misc
{
    public partial class Loader
    {
        /// <summary>
        /// With --report, audit messages are collected for the reporters; every other message is
        /// printed (to the log file when one is open), and in quiet mode only errors are. Violations
        /// suppressed in the source ($SUP-ID$) are left out.
        /// </summary>
        public virtual void receive(IMessage message)
        {
            if (message is IAuditMessage && ((IAuditMessage) message).getProperty(IAuditMessage_Fields.PROP_SUPPRESSED) != null)
            {
                return;
            }
            if (messageList != null && message is IAuditMessage)
            {
                messageList.add(new ReportMessage(templateFormatter, project == null ? null : project.getProjectName(), (IAuditMessage) message));
                return;
            }
            if (quiet && message.getStatus() != SEVERITY_ERROR)
            {
                return;
            }
            string text = getPrefix(message.getStatus()) + message.getMessage(templateFormatter, xml);
            if (flog != null)
            {
                flog.println(text);
            }
            else
            {
                java.lang.System.@out.println(text);
            }
        }
    }
}
