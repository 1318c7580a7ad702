/*
 * Reports explicit, reachable casts whose result cannot hold the operand's value, using the
 * integral value domains from data-flow analysis. A cast is flagged when the target's zero-bit
 * mask is -1 while the operand's is not, or when the operand's range and the target's range do not
 * overlap. Both domains must exist and be non-empty.
 */
using System.Security;
using System.Xml.Serialization;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using System.Runtime.CompilerServices;

namespace com.elrevia.velbero.audit.plugin
{
    using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using AptNullableDomain = com.elrevia.velbero.dataflow.values.AptNullableDomain;
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    public class DL : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        public DL() : base(4098)
        {
        }
        public override void visitCastExpression(AptCastExpression expr)
        {
            DL dl = this;
            // Skips unreachable and implicit casts, and casts whose type is not assignable to the
            // operand's type.
            if (!expr.isReachable() || expr.isImplicitCast() || !expr.getType().isAssignableTo(expr.getOperand().getType()))
                return;
            AptIntegralDomain targetDomain = dl.getIntegralDomain(expr.getDomain());
            AptIntegralDomain operandDomain = dl.getIntegralDomain(expr.getOperand().getDomain());
            if (targetDomain != null && operandDomain != null && !targetDomain.isEmpty() && !operandDomain.isEmpty())
            {
                if (targetDomain.getZeroBitMask() == -1 && operandDomain.getZeroBitMask() != -1)
                {
                    this.message(expr, "AuditDL.1", null);
                }
                else
                    if (operandDomain.getHighValue() < targetDomain.getLowValue() || operandDomain.getLowValue() > targetDomain.getHighValue())
                    {
                        this.message(expr, "AuditDL.1", null);
                    }
            }
        }
        /// <summary>
        /// Unwraps a nullable domain to its value domain before converting, and returns null when
        /// no domain exists.
        /// </summary>
        private AptIntegralDomain getIntegralDomain(AptValueDomain val)
        {
            if (val is AptNullableDomain)
                val = ((AptNullableDomain)val).getValueDomain();
            return val != null ? val.asIntegral() : null;
        }
    }
}
