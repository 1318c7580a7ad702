/*
 * Severity codes of an audit message, as the analyzer reports them and the severity parameter
 * stores them: 0 info up to 3 fatal.
 */
namespace Elrevia.Together.QAui.Core.ListModel
{
  internal enum AuditSeverity
  {
    INFO = com.elrevia.velbero.core.audit.IAuditMessage_Fields.SEVERITY_INFO,
    WARNING = com.elrevia.velbero.core.audit.IAuditMessage_Fields.SEVERITY_WARNING,
    ERROR = com.elrevia.velbero.core.audit.IAuditMessage_Fields.SEVERITY_ERROR,
    FATAL = 3
  }
}
