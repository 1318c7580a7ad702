/*
 * Reports a switch whose case labels, counted over all its groups, exceed 256; a group with three
 * labels adds 3, and exactly 256 labels is not reported.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class TMSSC : AuditRule {
        public TMSSC() : base(1) {
        }
        public override void visitSwitchStatement(AptSwitchStatement stmt) {
            int caselabels = 0;
            AptSwitchGroup[] groups = stmt.getBody();
            for (int i = 0; i < groups.Length; ++i)
                caselabels += groups[i].getCaseLabels().Length;
            if (caselabels > 256)
                message(stmt, "AuditTMSSC.1", null);
        }
    }
}
