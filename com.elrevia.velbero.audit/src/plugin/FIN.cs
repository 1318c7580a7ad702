/*
 * Reports reachable unary and binary expressions whose floating-point value domain may contain NaN
 * or an infinity. Binary expressions of kind 103 are left out.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin
{
    [JavaFlags(32)]
	public class FIN : AuditRuleImpl
	{
		public FIN() : base(4098)
		{
		}

        public override void visitUnaryExpression(AptUnaryExpression expr)
        {
            FIN plugin = this;
            plugin.checkExpression(expr);
        }

        public override void visitBinaryExpression(AptBinaryExpression expr)
        {
            FIN plugin = this;
            if (expr.getKind() != AptObject.ASSIGNMENT_EXPRESSION)
                plugin.checkExpression(expr);
        }

        private void checkExpression(AptExpression expr)
        {
            FIN plugin = this;
            if (expr.isReachable())
            {
                AptFloatingPointDomain fpDomain = plugin.getFloatingPointDomain(expr);
                if (fpDomain != null)
                {
                    // NaN takes precedence, so an expression that may be both NaN and infinite
                    // gets only the AuditFIN.1 message.
                    if (fpDomain.containsNaN())
                        plugin.message(expr, "AuditFIN.1", null);
                    else if (fpDomain.containsPositiveInfinity() || fpDomain.containsNegativeInfinity())
                        plugin.message(expr, "AuditFIN.2", null);
                }
            }
        }

        /// <summary>
        /// Nullable domains are read through nullableAsFloatingPoint and all others through
        /// asFloatingPoint. A null result makes checkExpression report nothing.
        /// </summary>
        private AptFloatingPointDomain getFloatingPointDomain(AptExpression expr)
        {
            AptValueDomain resultDomain = expr.getDomain();
            if (resultDomain is AptNullableDomain)
                return ((AptNullableDomain)(object)resultDomain).nullableAsFloatingPoint();
            else
                return resultDomain.asFloatingPoint();
        }
    }
}
