/*
 * Reports a reachable switch without a default group when the selector's data-flow range goes
 * below the smallest case label or above the largest one. Each label contributes the low value of
 * its condition's integral domain.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;


namespace com.elrevia.velbero.audit.plugin
{

	public class MMCSS : AuditRule
	{

		public MMCSS()
			: base(2)
		{
		}

		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		public override void  visitSwitchStatement(AptSwitchStatement stmt)
		{
			if (((AptObject) stmt).isReachable() && stmt.getDefaultGroup() == null)
			{
				AptExpression selector = stmt.getSelector();
				AptIntegralDomain dom = selector.getDomain().asIntegral();
				if (dom != null)
				{
					long low = dom.getLowValue();
					long high = dom.getHighValue();
					// If no label has an integral domain, caseMin stays Int64.MaxValue and caseMax
					// stays Int64.MinValue, so the test below reports the switch for any selector
					// range.
					long caseMin = System.Int64.MaxValue;
					long caseMax = System.Int64.MinValue;
					AptCaseLabel[] labels = stmt.getCaseLabels();
					int tmpfor = labels.Length;
					while ((--tmpfor) >= 0)
					{
						AptIntegralDomain caseDomain = labels[tmpfor].getCondition().getDomain().asIntegral();
						if (caseDomain != null)
						{
							long lbl = caseDomain.getLowValue();
							if (lbl < caseMin)
								caseMin = lbl;
							if (lbl > caseMax)
								caseMax = lbl;
						}
					}
					// Only the outer span is compared, not holes inside it: a selector of 0..5
					// with cases 0, 2 and 5 is not reported.
					if (low < caseMin || high > caseMax)
					{
						message(stmt, "AuditMMCSS.1", new System.Object[]{selector, new java.lang.Long(caseMin), new java.lang.Long(caseMax)});
					}
				}
			}
		}
	}
}
