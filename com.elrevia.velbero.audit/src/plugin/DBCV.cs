/*
 * Reports assert statements whose condition, judged by its value domain, can never be true. A
 * condition whose domain is not a boolean domain is skipped, as is one that may be true.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin {
    public class DBCV : AuditRuleImpl {
        public DBCV() : base(4098) { }

        public override void visitAssertStatement(AptAssertStatement stmt) {
            AptExpression condition = stmt.getCondition();
            AptValueDomain domain = condition.getDomain();

            if (!(domain is AptBooleanDomain) || ((AptBooleanDomain) domain).mayBeTrue())
                return;

            this.message((AptObject) condition, "AuditDBCV.1", (object[]) null);
        }
    }
}
