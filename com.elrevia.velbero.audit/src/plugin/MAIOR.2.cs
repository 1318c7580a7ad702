/*
 * Warns about reachable array accesses whose data-flow index range may fall outside the array, and
 * chooses the explanation text by how many values the message carries.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class MAIOR : AuditRule
	{
		public MAIOR()
			: base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitArrayAccessExpression(AptArrayAccessExpression expr)
		{
			if (!expr.isReachable())
				return ;
			
			AptIntegralDomain d1 = expr.getIndex().getDomain().asIntegral();
			
			if (d1 != null)
			{
				long low = d1.getLowValue();
				long high = d1.getHighValue();
				
				// Example: an index in [-1, 5] gets the one-value message, while a range whose low
				// end is -128 or lower goes on to the length check.
				if (high >= 0L && low < 0L && low > - 128L)
				{
					message(expr, "AuditMAIOR.1", d1);
				}
				else
				{
					AptObjectDomain d0 = expr.getBase().getDomain().asObject();
					if (d0 != null)
					{
						AptIntegralDomain d2 = d0.arrayLengthDomain();
						
						if (d2 != null)
						{
							long length = d2.getHighValue();
							// Example: an index in [0, 10] with a highest length of 10 is
							// reported; [0, 9] is not.
							if (low < length && high >= length && high < 127L)
							{
								message(expr, "AuditMAIOR.1", new Object[]{d1, d2});
							}
						}
					}
				}
			}
		}
		
		public override System.String getExplainMessage(System.String messageId, System.Object[] values)
		{
			System.String key;
			// The negative-index branch passes one value and the length branch passes two, so the
			// count picks the matching key.
			if (values.Length == 1)
				key = "com.elrevia.velbero.audit.impl.MAIOR_1"; // one value
			else
				key = "com.elrevia.velbero.audit.impl.MAIOR_2"; // two values
			
			return getExplainMessage(key, messageId, values);
		}
	}
}
