/*
 * Relies on data-flow analysis to attach value domains to expressions. It reports an assert whose
 * condition has a boolean domain that mayBeTrue says cannot be true.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.parserCommon;

namespace com.elrevia.velbero.audit.plugin
{
    public class DBCV : AuditRule
    {
        public DBCV() : base(2)
        {
        }

        public override bool requiresDataFlowAnalysis()
        {
            return true;
        }

        public override void visitAssertStatement(AptAssertStatement stmt)
        {
            var cond = stmt.getCondition();
            var domain = cond.getDomain();

            // A null or non-boolean domain fails the is test and the assert is skipped.
            if (domain is AptBooleanDomain && !((AptBooleanDomain) domain).mayBeTrue())
            {
                message(cond, "AuditDBCV.1", (object[]) null);
            }
        }
    }
}
