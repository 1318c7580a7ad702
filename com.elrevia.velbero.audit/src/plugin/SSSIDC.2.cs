/*
 * Reports every switch statement that has no default group, with one message per switch.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class SSSIDC : AuditRule {
        public SSSIDC() : base(1) {
        }

        public override void visitSwitchStatement(AptSwitchStatement stmt) {
            if (stmt.getDefaultGroup() == null)
                message(stmt, "AuditSSSIDC.1", null);
        }
    }
}
