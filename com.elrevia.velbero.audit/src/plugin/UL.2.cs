using System;
using com.ms.vjsharp.lang;
using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
using AptExpression = com.elrevia.velbero.apt.AptExpression;
using IAuditMessage = com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using ESAutoFix = com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Use an uppercase 'L' in long literals.
	/// An audit rule for finding long literals that end in a lowercase 'l'.
	/// </summary>
	public class UL:AuditRule
	{

		public UL():base(EXPRESSION)
		{
			//not much needed here
		}
		
		/// <summary> 
		/// This method is called when literal expressions are found to see if
		/// they are a long that ends in a lowercase "L".
		/// </summary>

		public override void visitLiteralExpression(AptLiteralExpression expr)
		{
			// Only long literals are checked, so an int literal cannot end up with an added
			// suffix.
			if (expr.getKind() == AptLiteralExpression.LONG_LITERAL)
			{
				String text = expr.getText();
				// Only a lowercase suffix matches; "10L" is left alone.
				if (StringImpl.endsWith(text, "l"))
				{
					IAuditMessage msg = message(expr, "AuditUL.1", null);
					if (msg != null)
					{
						// Replaces the last character only, so "10l" becomes "10L" and the rest of
						// the literal is kept.
						String newtext = StringImpl.substring(text, 0, StringImpl.length(text) - 1) + "L";
						ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg)); 
						fix.remove(expr.getPosition());
						fix.insert(newtext);
					}
				}
			}
		}
    }
}
