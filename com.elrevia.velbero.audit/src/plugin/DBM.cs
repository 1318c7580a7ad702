/*
 * Flags a binary expression of kind 134 or 135 when the dataflow value domains show that no bit
 * may be one in both operands. visitBinaryExpression gets each operand's integral domain from
 * getIntegralDomain, which unwraps a nullable domain first. It reports only when both domains are
 * integral and each operand may have at least one bit set.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;





namespace com.elrevia.velbero.audit.plugin{
    using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using AptNullableDomain = com.elrevia.velbero.dataflow.values.AptNullableDomain;
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    
    
    public class DBM : AuditRuleImpl {
        
        public DBM() : 
                base(4098) {
        }
        
        public override void  visitBinaryExpression(AptBinaryExpression expr) {
            switch (expr.getKind()) {
                
                case AptObject.NE_EXPRESSION:
                case AptObject.EQ_EXPRESSION:
                {
                    AptIntegralDomain leftDom = getIntegralDomain(expr.getLeftOperand());
                    AptIntegralDomain rightDom = getIntegralDomain(expr.getRightOperand());
                    if ((leftDom != null) && (rightDom != null)) {
                        // XOR with all ones inverts the known-zero mask into the set of bits that
                        // may be one. For example, a zero mask of 0xFFFFFFFFFFFFFFF0 gives 0xF.
                        long mayBeOneLeft = leftDom.getZeroBitMask() ^ ((long) -1);
                        long mayBeOneRight = rightDom.getZeroBitMask() ^ ((long) -1);
                        // An operand whose may-be-one set is empty is always zero, so it never
                        // triggers the message. Example: masks 0xF and 0xF0 are both nonzero and
                        // their AND is 0, so the message is raised with both masks.
                        if ((mayBeOneLeft != 0) && (mayBeOneRight != 0) && ((mayBeOneLeft & mayBeOneRight) == 0)) {
                            message(expr, "AuditDBM.1", new Object[]{new java.lang.Long(mayBeOneLeft), new java.lang.Long(mayBeOneRight)});
                        }
                    }
                    break;
                }
			}
        }
        
        /// <summary>
        /// Returns null when the domain is not integral. A nullable domain is unwrapped only when
        /// it may be non-null; otherwise it is tested as it stands.
        /// </summary>
        private AptIntegralDomain  getIntegralDomain(AptExpression expr) {
            AptValueDomain dom = expr.getDomain();
            if (dom is AptNullableDomain)
            {
            	if (((AptNullableDomain) dom).mayBeNonNull())
                	dom = ((AptNullableDomain) dom).getValueDomain();
            }
            
            if (dom is AptIntegralDomain)
                return (AptIntegralDomain) dom;
            return null;
        }
    }
}
