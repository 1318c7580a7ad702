/*
 * Uses data-flow results to flag reachable binary expressions whose value domain Util.isZero
 * accepts, except those of kind 29.
 */
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class EVAZ : AuditRule
	{
		public EVAZ() : base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		public override void  visitBinaryExpression(com.elrevia.velbero.apt.AptBinaryExpression expr)
		{
			// Unreachable expressions are skipped before the domain is read.
			if (((com.elrevia.velbero.apt.AptObject) expr).isReachable())
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain domain = ((com.elrevia.velbero.apt.AptExpression) expr).getDomain();
				// A null domain carries no value and is not reported.
				if (domain != null && com.elrevia.velbero.audit.plugin.Util.isZero(domain) && ((com.elrevia.velbero.apt.AptObject) expr).getKind() != 29)
                    message((com.elrevia.velbero.apt.AptObject)expr, "AuditEVAZ.1", null);
			}
		}
	}
}
