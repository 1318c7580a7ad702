using System;
using IAuditMessage=com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using AptObject=com.elrevia.velbero.apt.AptObject;
using AptBinaryExpression=com.elrevia.velbero.apt.AptBinaryExpression;
using AptType=com.elrevia.velbero.apt.AptType;
using AptDeclaration=com.elrevia.velbero.apt.AptDeclaration;
using AptClass=com.elrevia.velbero.apt.AptClass;
using AptVariable=com.elrevia.velbero.apt.AptVariable;
using AptExpression=com.elrevia.velbero.apt.AptExpression;
using ESAutoFix=com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Use .equals(), instead of (==) or (!=), to evaluate string equality. 
	/// An audit rule for finding string equality checks that should use .equals instead of
	/// the equal sign.
	/// </summary>
	public class UE:AuditRule
	{
		public UE():base(EXPRESSION)
		{
			//not much needed here
		}
		
		/// <summary> 
		/// This method is called when a binary expression with an operator  
		/// of EQ (==) or NE (!=) is found to see if either operand is of type
		/// String.  
		/// </summary>

		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
			// Only == and != are considered; other binary operators never produce this message.
			if (expr.getKind() == AptBinaryExpression.EQ || expr.getKind() == AptBinaryExpression.NE)
			{
				// Comparisons against null are left alone, since checking a reference for null
				// with == is correct.
				if (!Util.isNull(expr.getLeftOperand()) && !Util.isNull(expr.getRightOperand()))
				{
					AptType left = expr.getLeftOperand().getType();
					AptType right = expr.getRightOperand().getType();
					// One String operand is enough to report the comparison.
					if (left != null && left.isString() || right != null && right.isString())
					{
						IAuditMessage msg = message(expr, "AuditUE.1", null);
						if (msg != null && expr.getKind() == AptBinaryExpression.EQ)
						{
							ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
							// The fix turns "a == b" into "a.equals(b)": the operator and the
							// space around it are replaced by ".equals(" and a ")" goes after b.
							// No fix is offered for !=, since it would also need a negation.
							fix.remove(expr.getLeftOperand().getPosition().getEndOffset(), expr.getRightOperand().getPosition().getStartOffset());
							fix.insert(".equals(");
							fix.insertAfter(expr.getRightOperand().getPosition(), ")");
						}
					}
				}
			}
		}
	}
}
