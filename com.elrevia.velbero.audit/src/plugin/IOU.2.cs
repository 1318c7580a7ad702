/*
 * Reports arithmetic expressions whose integral data-flow domain is flagged out of bounds.
 * Operands are checked too, so only the innermost flagged expression is reported, not each
 * enclosing expression.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class IOU : AuditRule
	{
		public IOU()
			: base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (isOutOfBounds(expr) && !isOutOfBounds(expr.getLeftOperand()) && !isOutOfBounds(expr.getRightOperand()))
				message(expr, "AuditIOU.1");
		}
		
		public override void  visitUnaryExpression(AptUnaryExpression expr)
		{
			if (isOutOfBounds(expr) && !isOutOfBounds(expr.getOperand()))
				message(expr, "AuditIOU.1");
		}
		
		// Returns true if an expression points out-of-bounds
		bool isOutOfBounds(AptExpression expr)
		{
			AptIntegralDomain dom = expr.getDomain().asIntegral();
			// An expression with no integral domain (asIntegral gives null) counts as in bounds,
			// and only an out-of-bounds value of exactly 1 counts as flagged.
			if (dom != null && dom.getOutOfBounds() == 1)
				return true;
			return false;
		}
	}
}
