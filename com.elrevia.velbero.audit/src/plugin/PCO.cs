/*
 * Reports conditional expressions whose test is an unparenthesised binary expression, such as a >
 * b ? a : b, and offers an autofix that adds parentheses.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> PCO: Place operator code in parenthesis.
	/// 
	/// </summary>
	public class PCO : AuditRuleImpl
	{

		public PCO()
			: base(2)
		{
		}

		public override void visitConditionalExpression(AptConditionalExpression expr)
		{
			AptExpression testExpression = expr.getTestExpression();
			// A test with any parentheses already passes. The autofix wraps only the test, not the
			// whole conditional.
			if (testExpression is AptBinaryExpression && testExpression.getNumberOfParentheses() == 0)
			{
				IAuditMessage auditMessage = message(expr, "AuditPCO.1", null);
				if (auditMessage != null)
					RefactoringAutofixFactory.addParentheses(auditMessage, getAutoFixName(auditMessage), new AptExpression[] { testExpression });
			}
		}
	}
}
