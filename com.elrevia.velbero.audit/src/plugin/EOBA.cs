/*
 * Reports a binary expression of kind 134 or 135 when its left or right operand has kind 208,
 * checked after unwrapping one cast level.
 */
namespace com.elrevia.velbero.audit.plugin
{
	using com.ms.vjsharp.cor;

    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    [JavaFlags(32)]
	public class EOBA : AuditRuleImpl
	{
		public EOBA() : base(2)
		{
		}

        public override void visitBinaryExpression(com.elrevia.velbero.apt.AptBinaryExpression expr)
        {
            if (expr.getKind() == 134 || expr.getKind() == 135)
            {
                com.elrevia.velbero.apt.AptExpression left = expr.getLeftOperand();
                com.elrevia.velbero.apt.AptExpression right = expr.getRightOperand();

                // When both operands have kind 145 they are cast expressions, and the check looks
                // at their operands instead, one level deep.
                if (left.getKind() == 145 && right.getKind() == 145)
                {
                    left = ((com.elrevia.velbero.apt.AptCastExpression)left).getOperand();
                    right = ((com.elrevia.velbero.apt.AptCastExpression)right).getOperand();
                }

                if (left.getKind() == 208 || right.getKind() == 208)
                {
                    this.message(expr, "AuditEOBA.1", null);
                }
            }
        }
    }
}
