/*
 * Reports switch case labels whose value cannot match the selector, using integral value domains.
 * A case is flagged when its low value lies outside the selector's range. It is also flagged when
 * the complements of both zero-bit masks are nonzero and share no set bit. getExplainMessage
 * chooses the explanation from the kind of values attached.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class CLU : AuditRule {

		public CLU() : base(1) { }

		public override bool requiresDataFlowAnalysis() { return true;}

		public override void visitSwitchStatement(AptSwitchStatement stmt) {
			
			AptExpression selector = stmt.getSelector();
			AptValueDomain domain = selector.getDomain();
			if (domain is AptIntegralDomain) {
				AptIntegralDomain sel = (AptIntegralDomain)domain;
				long lowValue = sel.getLowValue();
				long highValue = sel.getHighValue();
				// XOR with ~0L is a bitwise complement. A zero-bit mask of ~6L gives 6, so a case
				// whose complement is 1 is reported because 6 & 1 is 0.
				long selValue = sel.getZeroBitMask() ^ ~0L;
				AptCaseLabel[] cases = stmt.getCaseLabels();
				for (int i = 0; i < cases.Length; ++i) {
					AptExpression expr = cases[i].getCondition();
					if (expr != null) {
						AptValueDomain value = expr.getDomain();
						if (value is AptIntegralDomain) {
							AptIntegralDomain options = (AptIntegralDomain)value;
							long lowOps = options.getLowValue();
							long valueOps = options.getZeroBitMask() ^ ~0L;
							if ((selValue != 0L && valueOps != 0L && 
								(selValue & valueOps) == 0L) || 
								(lowOps < lowValue || lowOps > highValue)) {
								
								message(expr, "AuditCLU.1",
									(lowOps < lowValue || lowOps > highValue) ?
										new object[] {options, sel} :
										new object[] { new java.lang.Long(valueOps), new java.lang.Long(selValue)} );
							}
						}
					}
				}
			}
		}

		public override String getExplainMessage(String messageId, Object[] values) {
			if (values[0] is AptIntegralDomain) {
				return base.getExplainMessage("com.elrevia.velbero.audit.impl.CU_1", messageId, values);
			}
			return base.getExplainMessage("com.elrevia.velbero.audit.impl.CU_2", messageId, values);
		}
	}
}
