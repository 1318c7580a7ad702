/*
 * Reports the reference part of a reachable access expression when data flow shows that its object
 * domain can only be null.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
	public class ANR:AuditRule
	{
		public ANR():base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void visitAccessExpression(AptAccessExpression expr)
		{
			AptExpression reference = expr.getReference();
			// An access without a reference expression has nothing to check.
			if (reference == null || !expr.isReachable())
				return ;
			AptValueDomain domain = reference.getDomain();
			if (domain is AptObjectDomain && ((AptObjectDomain) domain).isNull())
				message(reference, "AuditANR.1", null);
		}
	}
}
