using AptExpression=com.elrevia.velbero.apt.AptExpression;
using AptBinaryExpression=com.elrevia.velbero.apt.AptBinaryExpression;
using AptReturnStatement=com.elrevia.velbero.apt.AptReturnStatement;
using AptCastExpression=com.elrevia.velbero.apt.AptCastExpression;
using IAuditMessage=com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using ESAutoFix=com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Return statement uses unnecessary parentheses. 
	/// An audit rule for return statements whose expressions are within unnecessary grouping parentheses.
	/// </summary>
	public class URSP:AuditRule
	{
		public URSP():base(RETURN_STATEMENT)
		{
			//not much needed here
		}
		
		/// <summary> 
		/// This method is called when return statements are found to see if 
		/// their expressions have unnecessary parentheses. 
		/// </summary>

		public override void visitReturnStatement(AptReturnStatement stmt)
		{
			AptExpression retObject = stmt.getReturnExpression();
			if (retObject == null || retObject is AptBinaryExpression)
				return ;
			if (retObject.getKind() == AptCastExpression.CAST)
				retObject = ((AptCastExpression) retObject).getOperand();
			if (retObject.getNumberOfParentheses() > 0)
			{
				IAuditMessage msg = message(retObject, "AuditURSP.1", null);
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
					fix.remove(retObject.getPosition().getStartOffset(), retObject.getPosition().getStartOffset() + 1);
					fix.remove(retObject.getPosition().getEndOffset() - 1, retObject.getPosition().getEndOffset());
				}
			}
		}
	}
}
