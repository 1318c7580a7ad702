/*
 * Reports integer overflow once, at the innermost unary or binary expression whose value domain is
 * marked out of bounds.
 */
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
    public class IOU : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        /// <summary> The constructor registers with parent rule and sets level.
        /// 
        /// </summary>
        public IOU()
            : base(4098)
        {
        }

        public override void  visitBinaryExpression(AptBinaryExpression expr)
        {
            // An expression is reported only when none of its operands already overflows. For
            // example, in (a * b) + c with a * b overflowing, a * b is reported and the addition
            // is skipped.
            if (integerOverflow(expr) && !integerOverflow(expr.getLeftOperand()) && !integerOverflow(expr.getRightOperand()))
            {
                message(expr, "AuditIOU.1", null);
            }
        }

        public override void  visitUnaryExpression(AptUnaryExpression expr)
        {
            if (integerOverflow(expr) && !integerOverflow(expr.getOperand()))
            {
                message(expr, "AuditIOU.1", null);
            }
        }

        private bool integerOverflow(AptExpression expr)
        {
            AptValueDomain domain = expr.getDomain();
            AptIntegralDomain integral;

            // Nullable domains are converted with nullableAsIntegral and all others with
            // asIntegral. A null result is never reported.
            if (domain is AptNullableDomain)
            {
                integral = ((AptNullableDomain)domain).nullableAsIntegral();
            }
            else
            {
                integral = domain.asIntegral();
            }
            // Only an out-of-bounds value of exactly 1 counts as overflow.
            if (integral != null && integral.getOutOfBounds() == 1)
            {
                return true;
            }
            return false;
        }
    }
}
