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
            if (expr.getKind() == com.elrevia.velbero.apt.AptObject.EQ_EXPRESSION || expr.getKind() == com.elrevia.velbero.apt.AptObject.NE_EXPRESSION)
            {
                com.elrevia.velbero.apt.AptExpression left = expr.getLeftOperand();
                com.elrevia.velbero.apt.AptExpression right = expr.getRightOperand();

                // When both operands have kind 145 they are cast expressions, and the check looks
                // at their operands instead, one level deep.
                if (left.getKind() == com.elrevia.velbero.apt.AptObject.IMPLICIT_CAST_EXPRESSION && right.getKind() == com.elrevia.velbero.apt.AptObject.IMPLICIT_CAST_EXPRESSION)
                {
                    left = ((com.elrevia.velbero.apt.AptCastExpression)left).getOperand();
                    right = ((com.elrevia.velbero.apt.AptCastExpression)right).getOperand();
                }

                if (left.getKind() == com.elrevia.velbero.apt.AptObject.BOOLEAN_LITERAL_EXPRESSION || right.getKind() == com.elrevia.velbero.apt.AptObject.BOOLEAN_LITERAL_EXPRESSION)
                {
                    this.message(expr, "AuditEOBA.1", null);
                }
            }
        }
    }
}
