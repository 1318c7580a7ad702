/*
 * Reports a write to a local variable when its declaration statement sits directly in a loop
 * statement of kind 10 and the write lies inside that loop's body.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class AFLV:AuditRule
	{
		public AFLV():base(2)
		{
			
		}
		
		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			if (!expr.isLValue())
				return ;
			AptDeclaration f = expr.getReferencedDeclaration();
			if (f == null)
				return ;
			AptObject m = f.getParent();
			if (m is AptDeclarationStatement)
			{
				m = m.getParent();
				if (m.getKind() == 10 && isInLoopBody((AptLoopStatement) m, expr))
				{
					message(expr, "AuditAFLV.1", new System.Object[]{f.getName()});
				}
			}
		}
		
		private bool isInLoopBody(AptLoopStatement loop, AptExpression expr)
		{
			AptObject i = expr.getParent();
			AptObject m = expr;
			// Walks upward while keeping the child just below the current ancestor, so the result
			// is true only when the child directly under the loop is its body and not another part
			// of the loop.
			for (; i != null; i = i.getParent())
			{
				if (i == loop && loop.getBody() == m)
					return true;
				m = i;
			}
			return false;
		}
	}
}
