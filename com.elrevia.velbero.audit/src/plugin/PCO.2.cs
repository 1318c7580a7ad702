/*
 * Flags a ?: expression whose test is a binary expression written without parentheses, and offers
 * a fix that wraps the test in parentheses.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class PCO:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public PCO():base(2)
		{
		}
		
		public override void  visitConditionalExpression(AptConditionalExpression expr)
		{
			AptExpression condition = expr.getTestExpression();
			if (condition is AptBinaryExpression && ((AptExpression) condition).getNumberOfParentheses() == 0)
			{
				IAuditMessage msg = message(expr, "AuditPCO.1", null);
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, getAutoFixName(msg));
					// Both inserts use the condition's position, one putting the opening
					// parenthesis before it and the other the closing one after it, so a test like
					// a > b becomes (a > b).
					fix.insert(((AptObject) condition).getPosition(), "(");
					fix.insertAfter(((AptObject) condition).getPosition(), ")");
				}
			}
		} //visitConditionalExpression
	} //class PCO
	
} //namespace
