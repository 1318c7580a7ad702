/*
 * Reports an operation whose right operand's value domain is zero. It covers assignments of kinds
 * 105 and 106 and binary expressions of kinds 116, 117 and 168. Both visitors pass the right
 * operand to checkDivisor and attach the message to the whole expression.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin{
    using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
    using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;

    public class DBZ : AuditRuleImpl {
        public DBZ(): base(4098) {}

        public override void  visitAssignmentExpression(AptAssignmentExpression expr) {
            if ((expr.getKind() == AptObject.ASSIGNMENT_DIV_EXPRESSION) || (expr.getKind() == AptObject.ASSIGNMENT_MOD_EXPRESSION)) 
			if (checkDivisor(expr.getRightOperand()))
                    message(expr, "AuditDBZ.1", null);
        }
        
        public override void  visitBinaryExpression(AptBinaryExpression expr) {
            if ((expr.getKind() == AptObject.DIV_EXPRESSION) || (expr.getKind() == AptObject.INT_DIV_EXPRESSION) || (expr.getKind() == AptObject.MOD_EXPRESSION)) 
			if (checkDivisor(expr.getRightOperand()))
                    message(expr, "AuditDBZ.1", null);
        }
        
        /// <summary>
        /// An operand with no domain carries no value information, so it is never reported.
        /// Otherwise the answer comes from Util.isZero on the domain.
        /// </summary>
        private bool  checkDivisor(AptExpression expr) {
            AptValueDomain dom = expr.getDomain();
            return ((dom != null) && Util.isZero(dom));
        }
    }
}
