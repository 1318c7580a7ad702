/*
 * Reports each statement label that nothing refers to, one message per unused label.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class LNU : AuditRuleImpl
    {
        public LNU()
            : base(1)
        {
        }

        public override void visitStatement(AptStatement stmt)
        {
            AptLabel[] labels = stmt.getLabels();
            for (int p1 = 0; p1 < labels.Length; p1++)
            {
                // An empty reference array means the label is unused.
                if (labels[p1].getReferences().Length == 0)
                    message(labels[p1], "AuditLNU.1", null);
            }
        }
    }
}
