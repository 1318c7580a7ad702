/*
 * Flags reachable instanceof, binary and assignment expressions whose data-flow domain is constant
 * and not zero while expr.isConstant() is false. All three visitors share checkConstant, and
 * assignments of kind 29 never reach it.
 */
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class EVC : AuditRule
	{
		public EVC() : base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitInstanceofExpression(com.elrevia.velbero.apt.AptInstanceofExpression expr)
		{
			EVC rule = this;
			rule.checkConstant(expr);
		}
		
		public override void  visitBinaryExpression(com.elrevia.velbero.apt.AptBinaryExpression expr)
		{
			EVC rule = this;
			rule.checkConstant(expr);
		}
		
		public override void  visitAssignmentExpression(com.elrevia.velbero.apt.AptAssignmentExpression expr)
		{
			EVC rule = this;
			if (((com.elrevia.velbero.apt.AptObject) expr).getKind() != 29)
				rule.checkConstant(expr);
		}
		
		[JavaFlags(18)]
		private void  checkConstant(com.elrevia.velbero.apt.AptExpression expr)
		{
			if (((com.elrevia.velbero.apt.AptObject) expr).isReachable())
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain domain = expr.getDomain();
				// Zero domains are excluded, so a computed zero is not reported by this rule; a
				// null domain is skipped before any test on it.
				if (domain != null && !com.elrevia.velbero.audit.plugin.Util.isZero(domain) && domain.isConstant() && !expr.isConstant())
                    message((com.elrevia.velbero.apt.AptObject)expr, "AuditEVC.1", null);
			}
		}
	}
}
