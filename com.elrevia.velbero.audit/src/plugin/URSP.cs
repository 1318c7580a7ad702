/*
 * Reports return statements whose returned expression is wrapped in parentheses and attaches the
 * removeParentheses autofix.
 */
namespace com.elrevia.velbero.audit.plugin
{
	using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
	using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptReturnStatement = com.elrevia.velbero.apt.AptReturnStatement;
	using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
	using RefactoringAutofixFactory = com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	
	public class URSP : AuditRuleImpl
	{
		public URSP():base(1)
		{
		}

		public override void  visitReturnStatement(AptReturnStatement stmt)
		{

			AptExpression expr = stmt.getReturnExpression();

			// Bare returns, binary expressions and kind 136 are never checked, so return (a + b)
			// is not reported.
			if (expr == null || expr is AptBinaryExpression || expr.getKind() == com.elrevia.velbero.apt.AptObject.CONDITIONAL_EXPRESSION)
				return ;

			// For a cast, the parentheses are counted on its operand, and the autofix applies to
			// that operand.
			if (expr.getKind() == com.elrevia.velbero.apt.AptObject.IMPLICIT_CAST_EXPRESSION)
				expr = ((AptCastExpression) expr).getOperand();

			// Example: return (a); has one pair and is reported.
			if (expr.getNumberOfParentheses() > 0)
			{
				IAuditMessage msg = message(expr, "AuditURSP.1", null);
				if (msg != null)
					RefactoringAutofixFactory.removeParentheses(msg, getAutoFixName(msg), expr);
			}
		}
	}
}
