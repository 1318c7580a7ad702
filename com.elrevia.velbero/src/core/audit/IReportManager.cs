/*
 * Builds audit messages for a rule at a position, optionally as sub-messages of a parent, and
 * prints a project's messages.
 */
namespace com.elrevia.velbero.core.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IReportManager
	{
		IAuditMessage message(AuditRule audit, IAuditMessage parentMsg, com.elrevia.velbero.apt.AptPosition pos, string msg, object[] values, bool isSubMessage);
		void printMessages(IProject project);
	}
}
