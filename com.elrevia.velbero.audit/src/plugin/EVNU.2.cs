/*
 * Flags reachable expressions that are unused and have no side effect, unless their type has kind
 * 108 or 109 or data flow shows the value is null or zero.
 */
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class EVNU : AuditRule
	{
		private bool ignoreNull;
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public EVNU() : base(2)
		{
		}
		
		public override void  setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
		{
			ignoreNull = registry.getBooleanValue("ignoreNull", true);
		}

        public override void visitExpression(com.elrevia.velbero.apt.AptExpression expr)
		{
			int kind = ((com.elrevia.velbero.apt.AptObject) expr.getType()).getKind();
			// The flag tests run first, so getDomain is called only for reachable, unused,
			// side-effect-free expressions of the other kinds.
			if (((com.elrevia.velbero.apt.AptObject) expr).isReachable() && !expr.isUsed() && !expr.hasSideEffect() && kind != 109 && kind != 108)
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain domain = expr.getDomain();
				if (!com.elrevia.velbero.audit.plugin.Util.isNull(domain) && !com.elrevia.velbero.audit.plugin.Util.isZero(domain))
                    message((com.elrevia.velbero.apt.AptObject)expr, "AuditEVNU.1", null);
			}
		}
	}
}
