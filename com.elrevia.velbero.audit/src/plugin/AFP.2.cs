/*
 * Reports an assignment target of kind 76 when its referenced variable is neither an out nor a ref
 * parameter, and names the referenced declaration in the message.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class AFP:AuditRule
	{
		public AFP():base(2)
		{
			
		}
		
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			if (expr.getKind() == 76 && expr.isLValue())
			{
				AptVariable param = expr.getReferencedVariable();
				if (param != null && !param.isOutParameter() && !param.isRefParameter())
				{
					message(expr, "AuditAFP.1", new System.Object[]{expr.getReferencedDeclaration()});
				}
			}
		}
	}
}
