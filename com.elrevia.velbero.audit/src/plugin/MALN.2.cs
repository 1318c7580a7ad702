/*
 * Reports each dimension of a reachable array creation whose integral range may be negative, such
 * as [-3, 4]. A range ending at 0 with a negative low end, such as [-500, 0], is reported even
 * below -128.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class MALN : AuditRule
	{
		public MALN()
			: base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitArrayCreationExpression(AptArrayCreationExpression expr)
		{
			if (!expr.isReachable())
				return ;
			
			AptExpression[] exprs = expr.getDimensions();
			for (int i = 0; i < exprs.Length; i++)
			{
				AptIntegralDomain d = exprs[i].getDomain().asIntegral();
				if (d != null)
				{
					long low = d.getLowValue();
					long high = d.getHighValue();
					
					if ((high >= 0L && low < 0L && low > - 128L) || (high == 0 && low < 0))
					{
						message(exprs[i], "AuditMALN.1", d);
					}
				}
			}
		}
	}
}
