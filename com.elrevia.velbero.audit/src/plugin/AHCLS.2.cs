/*
 * Reports a literal of kind 63, whose value is read as a string, when it contains a line feed or a
 * carriage return.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class AHCLS:AuditRule
	{
		public AHCLS():base(2)
		{
			
		}
		
		public override void visitLiteralExpression(AptLiteralExpression expr)
		{
			if (expr.getKind() == 63)
			{
				String str = (String) expr.getValue();
				if (StringImpl.indexOf(str, "\n") >= 0 || StringImpl.indexOf(str, "\r") >= 0)
					message(expr, "AuditAHCLS.1", null);
			}
		}
	}
}
