/*
 * Reports each variable, except out and ref parameters, whose live area is disjoint according to
 * data-flow analysis, passing its name to the message.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class TVUSP : AuditRule {
        public TVUSP() : base(4) {
        }
        
        public override bool requiresDataFlowAnalysis() {
            return true;
        }

        public override void visitVariable(AptVariable @var) {
            if (@var.isOutParameter() || @var.isRefParameter())
                return;

            if (@var.hasDisjointLiveArea())
                message(@var, "AuditTVUSP.1", new object[] {@var.getName()});
        }
    }
}
