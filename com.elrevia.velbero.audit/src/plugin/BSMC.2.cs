/*
 * Reports switch groups that are entered by falling through from the previous group, unless a
 * marking comment is present. The comment is read from the group's first case label. After
 * trimming, it must equal one of four phrases, ignoring case.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {
	
	public class BSMC : AuditRule {

		public BSMC ( ) : base ( 1 ) {}
		public override bool requiresDataFlowAnalysis ( ) { return true; }

		public override void  visitSwitchStatement ( AptSwitchStatement stmt ) {
			AptSwitchGroup[] group = stmt.getBody();
			// Starts at 1 because the first group has no group before it to fall from.
			for (int i = 1; i < group.Length; ++i) {
				AptCaseLabel prev = group[i].getCaseLabels()[0];
				if (group[i].isFallThrogh() && !hasFallThroughComment(prev)) {
					message(group[i], "AuditBSMC.1", null);
				}
			}
		}

		private static bool hasFallThroughComment ( AptObject obj ) {
			AptComment cmt = obj.getComment(true);
			if (cmt != null) {
				String content = cmt.getContent().Trim();
				if (String.Equals(content, "no break", StringComparison.OrdinalIgnoreCase) ||
					String.Equals(content, "nobreak", StringComparison.OrdinalIgnoreCase) ||
					String.Equals(content, "fall through", StringComparison.OrdinalIgnoreCase) ||
					String.Equals(content, "falls through", StringComparison.OrdinalIgnoreCase)) {
					return true;
				}					
			}
			return false;
		}
	}
}
