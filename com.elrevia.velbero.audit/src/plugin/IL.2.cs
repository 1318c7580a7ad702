using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// JLC-09 Check for infinite loops: infinite loop if
	/// 1. for condition is empty;
	/// 	for (int i = 0;;i++) is considered an infinite loop even if data flow says otherwise
	/// 1. number of times a control exitpoint (like return, break, exception, end of method) is reachable is 0
	/// </summary>
	public class IL : AuditRule
	{
		public IL() : base(1/*JAVA_SOURCE*/)
		{}

		/// <summary>
		/// Needed so that isForeverLoop can rely on reachability of exit points, not just an empty
		/// condition.
		/// </summary>
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		public override void  visitLoopStatement(AptLoopStatement loop)
		{
			if (loop.isForeverLoop())
				message(loop, "AuditIL.1", null);
		}
	}
}
