/*
 * Reports switch groups that are entered by falling through from the previous group, unless the
 * group's first case label carries one of the accepted comments.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class BSMC : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public BSMC() : base(4097) {
		}

		public override void visitSwitchStatement(AptSwitchStatement stmt) {
			AptSwitchGroup[] groups = stmt.getBody();

			// The first group is never checked.
			for (int i=1; i<groups.Length; i++) {
				// Get the first case label within the group.
				// Fall-through is detected using the first case label within the group and not the entire group.
				// Alternatively, all the case labels within the group could be checked, 
				// but that is unnecessary since the first case label within a group
				// is the label that's targeted by the first statement(s) in the group.

				AptCaseLabel label = groups[i].getCaseLabels()[0];

				if (groups[i].isFallThrogh() && !hasFallThroughComment(label))
					message(groups[i], "AuditBSMC.1", null);
			}
		}

		/// <summary>
		/// Accepts only a comment returned by getCommentBefore whose trimmed content equals no
		/// break, nobreak, fall through or falls through, ignoring case. For example, " Falls
		/// Through " matches but "falls through here" does not.
		/// </summary>
		private static bool hasFallThroughComment(AptLabel obj) {
			AptComment comment = obj.getCommentBefore();

			if (comment != null) {
				String text = comment.getContent().Trim();
				
				if (text.ToUpper().Equals("no break".ToUpper()) || 
					text.ToUpper().Equals("nobreak".ToUpper()) || 
					text.ToUpper().Equals("fall through".ToUpper()) || 
					text.ToUpper().Equals("falls through".ToUpper())) {
					return true;
				}
			}

			return false;
		}
	}
} /* com.elrevia.velbero.audit.plugin */
