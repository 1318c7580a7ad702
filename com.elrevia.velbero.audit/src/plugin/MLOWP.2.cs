/*
 * Reports a logical binary expression whose direct operand is a logical expression with a
 * different operator, and offers an autofix that puts parentheses around each such operand. An
 * operand that is not a logical expression takes the outer operator's kind, so it never counts as
 * a mismatch.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{

	public class MLOWP : AuditRule
	{
		public MLOWP()
			: base(2)
		{
		}

		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (Util.isLogicalOp(expr))
			{
				int op = expr.getKind();
				int opl = (Util.isLogicalOp(expr.getLeftOperand()))?((AptObject) ((AptBinaryExpression) expr.getLeftOperand())).getKind():op;
				int opr = (Util.isLogicalOp(expr.getRightOperand()))?((AptObject) ((AptBinaryExpression) expr.getRightOperand())).getKind():op;
				if (opl != op || opr != op)
				{
					IAuditMessage msg = message(expr, "AuditMLOWP.1", null);
					if ((System.Object) msg != null)
					{
						ESAutoFix af = new ESAutoFix(msg, getAutoFixName(msg));
						// Each side is wrapped on its own; in a || b && c only b && c, the right
						// operand, gets parentheses.
						if (opl != op)
						{
							af.insert(expr.getLeftOperand().getPosition(), "(");
							af.insertAfter(expr.getLeftOperand().getPosition(), ")");
						}
						if (opr != op)
						{
							af.insert(expr.getRightOperand().getPosition(), "(");
							af.insertAfter(expr.getRightOperand().getPosition(), ")");
						}
					}
				}
			}
		}
	} // Audit - MLOWP
}
