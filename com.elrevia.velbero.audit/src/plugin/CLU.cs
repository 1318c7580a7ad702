/*
 * Reports switch case labels whose value cannot occur, given the dataflow domain of the selector.
 * Both the selector and the label need a non-empty integral domain. A label is reported when its
 * low value lies outside the selector's low-to-high range, or when the bit masks derived from the
 * two domains share no set bit.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects unreachable switch case labels, labels that are always false. This rule
/// relies on the dataflow analysis engine. Unreachable case labels may be found in code that is dead
/// or code whose data flow cannot be properly resolved.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CLU : AuditRuleImpl
	{
		/// <summary> Default constructor.</summary>
		public CLU() : base(4097)
		{
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt)
		{
			AptExpression expr = stmt.getSelector();
			AptValueDomain domain0 = expr.getDomain();
			
			if (domain0 is AptIntegralDomain && !domain0.isEmpty())
			{
				AptIntegralDomain domain = (AptIntegralDomain) domain0;
				long low = domain.getLowValue();
				long high = domain.getHighValue();
				// XOR with -1 inverts every bit, so mask holds the bits that are not in the
				// zero-bit mask.
				long mask = domain.getZeroBitMask() ^ - 1;
				AptCaseLabel[] labels = stmt.getCaseLabels();
				foreach (AptCaseLabel label0 in labels)
				{
					AptExpression label = label0.getCondition();
					if (label == null)
					{
						// A label without a condition is skipped.
						continue;
					}
					
					AptValueDomain domain1 = label.getDomain();
					
					if (domain1 is AptIntegralDomain && !domain1.isEmpty())
					{
						AptIntegralDomain condition = (AptIntegralDomain) domain1;
						long cond0 = condition.getLowValue();
						long mask1 = condition.getZeroBitMask() ^ - 1;
						
						// && binds tighter than ||, so the range test on its own is enough.
						// Example: a selector mask of 0b0011 and a label mask of 0b0100 share no
						// bit, so the label is reported even inside the range. A zero mask on
						// either side turns the bit test off.
						if (mask != 0 && mask1 != 0 && ((mask & mask1) == 0) || (cond0 < low || cond0 > high))
						{
							System.Object[] args;
							
							// When both tests hold, the range arguments are used rather than the
							// masks.
							if (cond0 < low || cond0 > high)
							{
								args = new System.Object[]{condition, domain};
							}
							else
							{
								args = new System.Object[]{(Int64) mask1, (Int64) mask};
							}
							
							message(label, "AuditCLU.1", args);
						}
					}
				}
			}
		}
	}
}
