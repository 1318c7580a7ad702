/*
 * Flags every loop for which isExecutedOnceLoop holds and asks for data-flow analysis; no other
 * condition is checked.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class LBEEO : AuditRule
	{
		public LBEEO()
			: base(1)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitLoopStatement(AptLoopStatement loop)
		{
			if (loop.isExecutedOnceLoop())
				message(loop, "AuditLBEEO.1");
		}
	}
}
