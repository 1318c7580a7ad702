/*
 * Reports loops that are reachable yet run zero iterations. Unreachable loops stay silent.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	public class LBNE : AuditRuleImpl
	{
		public LBNE() : base(4097)
		{
		}

		public override void visitLoopStatement(AptLoopStatement loop)
		{
			if (loop.isReachable() && loop.isZeroIterationsLoop())
			{
				message(loop, "AuditLBNE.1", null);
			}
		}
	}
}
