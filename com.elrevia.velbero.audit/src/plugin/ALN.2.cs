/*
 * Uses data-flow domains to report each dimension of a reachable array creation whose size can
 * only be negative.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
	
	public class ALN:AuditRule
	{
		public ALN():base(2)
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
				// Dimensions without an integral domain are passed over; a high value of -1, for
				// example, means every possible size is below zero.
				AptIntegralDomain idomain = dims[i].getDomain().asIntegral();
				if (idomain != null)
				{
					long high = idomain.getHighValue();
					if (high < 0L)
					{
						message(dims[i], "AuditALN.1", new System.Object[]{idomain});
					}
				}
			}
		}
	}
}
