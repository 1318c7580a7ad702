/*
 * Checks reachable binary expressions whose data-flow domain is a constant floating-point one, and
 * reports a possible NaN or, failing that, a possible infinity of either sign.
 */
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class FIN : AuditRule
	{
		
		public FIN() : base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		public override void  checkBinaryExpression(com.elrevia.velbero.apt.AptBinaryExpression expr)
		{
			if (((com.elrevia.velbero.apt.AptObject) expr).isReachable())
			{
				com.elrevia.velbero.dataflow.values.AptFloatingPointDomain domain = ((com.elrevia.velbero.apt.AptExpression) expr).getDomain().asFloatingPoint();
				// A null from asFloatingPoint skips the expression; when NaN is possible only the
				// first message is given, even if infinity is possible too.
				if (domain != null && ((com.elrevia.velbero.dataflow.values.AptValueDomain) domain).isConstant())
					if (domain.mayBeNaN())
                        message((com.elrevia.velbero.apt.AptObject)expr, "AuditFIN.1", null);
					else if (domain.mayBePositiveInfinity() || domain.mayBeNegativeInfinity())
                        message((com.elrevia.velbero.apt.AptObject)expr, "AuditFIN.2", null);
			}
		}
	}
}
