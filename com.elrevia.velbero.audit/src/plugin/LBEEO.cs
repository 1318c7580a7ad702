/*
 * Reports every loop that the model marks as executed only once.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	public class LBEEO : AuditRuleImpl
	{
		public LBEEO() : base(4097)
		{
		}

		public override void visitLoopStatement(AptLoopStatement loop)
		{
			if (loop.isExecutedOnceLoop())
			{
				message(loop, "AuditLBEEO.1", null);
			}
		}
	}
}
