/*
 * Reports binary expressions of two kinds when either operand has a string declared type, and
 * attaches the replaceEQExpressionByEquals autofix to the message.
 */
namespace com.elrevia.velbero.audit.plugin
{
	using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
	using RefactoringAutofixFactory = com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	
	public class UE : AuditRuleImpl
	{
		public UE():base(2)
		{
		}
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (expr.getKind() != com.elrevia.velbero.apt.AptObject.NE_EXPRESSION && expr.getKind() != com.elrevia.velbero.apt.AptObject.EQ_EXPRESSION)
				return ;
			if (Util.isNull(expr.getLeftOperand()) || Util.isNull(expr.getRightOperand()))
				return ;
			AptType t1 = expr.getLeftOperand().getDeclaredType();
			AptType t2 = expr.getRightOperand().getDeclaredType();
			// Returns unless at least one side is a string; a missing declared type counts as not
			// a string.
			if ((t1 == null || !t1.isString()) && (t2 == null || !t2.isString()))
				return ;

			IAuditMessage msg = message(expr, "AuditUE.1", null);
			// The autofix is attached only when message returned a message object.
			if (msg != null)
				RefactoringAutofixFactory.replaceEQExpressionByEquals(msg, getAutoFixName(msg), expr);
		}
	}
}
