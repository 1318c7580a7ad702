/*
 * Flags loops for which isZeroIterationsLoop holds, so a loop that isReachable rejects is never
 * reported, even if it would run zero times.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class LBNE : AuditRule
	{
		public LBNE()
			: base(1)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitLoopStatement(AptLoopStatement loop)
		{
			if (loop.isReachable() && loop.isZeroIterationsLoop())
				message(loop, "AuditLBNE.1");
		}
	}
}
