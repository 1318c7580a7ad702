/*
 * Uses data-flow value domains to report array accesses whose index can never be in range: either
 * the index's whole range is negative, or its lowest value reaches the highest known array length.
 * Unreachable accesses are skipped.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
	public class AIOR:AuditRule
	{
		public AIOR():base(2)
		{
			
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void visitArrayAccessExpression(AptArrayAccessExpression expr)
		{
			if (!expr.isReachable())
				return;
			AptExpression index = expr.getIndex();
			AptValueDomain idxDomain = index.getDomain();
			if (idxDomain is AptIntegralDomain)
			{
				AptIntegralDomain integralDomain = (AptIntegralDomain) idxDomain;
				long low = integralDomain.getLowValue();
				long high = integralDomain.getHighValue();
				if (high < 0L)
				{
					message(expr, "AuditAIOR.1", new System.Object[]{integralDomain});
				}
				else
				{
					AptValueDomain arr = expr.getBase().getDomain();
					if (arr is AptObjectDomain)
					{
						AptIntegralDomain lengthDomain = ((AptObjectDomain) arr).arrayLengthDomain();
						if (lengthDomain != null)
						{
							long highValue = lengthDomain.getHighValue();
							// For example, an index domain of [5:9] on an array whose length
							// domain tops out at 5 is reported, because even the smallest index,
							// 5, is past the last element, 4.
							if (low >= highValue)
							{
								message(expr, "AuditAIOR.1", new System.Object[]{integralDomain, lengthDomain});
							}
						}
					}
				}
			}
		}
		
		public override String getExplainMessage(String messageId, System.Object[] values)
		{
			String pattern;
			// The number of values shows which case was reported: one for a negative index and two
			// for a length overrun, and the explanation pattern is chosen to match.
			if (values.Length == 1)
				pattern = "com.elrevia.velbero.internal.plugin.audit.impl.AIOR_1";
			else
				pattern = "com.elrevia.velbero.internal.plugin.audit.impl.AIOR_2";
			return base.getExplainMessage(pattern, messageId, values);
		}
	}
}
