/*
 * Reports a switch whose selector refers to a declaration whose parent is the switch's declaring
 * class; a selector that resolves to no declaration is never reported.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class SSU : AuditRule {
        public SSU() : base(1) {
        }

        public override void visitSwitchStatement(AptSwitchStatement stmt) {
            AptExpression expr = stmt.getSelector();
            AptDeclaration d = expr.getReferencedDeclaration();
            if (d != null && d.getParent() == stmt.getDeclaringClass())
                message(stmt, "AuditSSU.1", null);
        }
    }
}
