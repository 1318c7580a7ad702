/*
 * Reports every constructor that takes exactly one parameter and is not marked explicit, attaching
 * the message to the constructor itself.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin{
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	public class DEOC : AuditRuleImpl {
        public DEOC(): base(4) {}

        public override void visitMethod(AptMethod method) {
            if (method.isConstructor() && (method.getParameters().Length == 1) && !method.isExplicit()) 
                message(method, "AuditDEOC.1", null);
        }
    }
}
