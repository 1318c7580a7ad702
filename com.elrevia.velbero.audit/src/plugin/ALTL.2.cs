/*
 * Uses data-flow domains to report each dimension of a reachable array creation whose smallest
 * possible size is at least 0x3FFFFFFF.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
	
	public class ALTL:AuditRule
	{
		public ALTL():base(2)
		{
			
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void visitArrayCreationExpression(AptArrayCreationExpression expr)
		{
			if (!expr.isReachable())
				return ;
			AptExpression[] dims = expr.getDimensions();
			for (int i = 0; i < dims.Length; i++)
			{
				AptIntegralDomain idx = dims[i].getDomain().asIntegral();
				if (idx != null)
				{
					long low = idx.getLowValue();
					// Only the low bound is tested, so a range such as [10:2000000000] isn't
					// reported; a dimension is reported only when its size can never fall below
					// the threshold.
					if (low >= 0x3FFFFFFFL)
					{
						message(dims[i], "AuditALTL.1", new System.Object[]{idx});
					}
				}
			}
		}
	}
}
