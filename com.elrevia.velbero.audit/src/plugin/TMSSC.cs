/*
 * Reports a switch statement that has more than 256 case labels in total.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	/// <summary>Audits code for <code>TMSSC</code>: <em>Too many <code>switch</code> statement cases</em>.
	/// <p>
	/// The Java compiler, <code>javac</code> and to a lesser extent a JVM,
	/// can translate <code>switch</code> with a high selector range into a table,
	/// something like an array indexing operation, doing just one test.  A lesser
	/// selector range is a binary search with at most <em>n</em> tests needed to
	/// isolate any <code>case</code> value.  A switch with a few
	/// <code>case</code>s isn't going to save much in the way of execution time,
	/// unless executed in a tight loop.</p>
	/// </summary> */
	public class TMSSC:AuditRuleImpl {
		
		public TMSSC():base(1) {
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt) {
			int caseCount = 0;
			AptSwitchGroup[] groups = stmt.getBody();
			for (int i = 0; i < groups.Length; i++) {
				// Labels are summed across all groups, so a group with several labels counts each
				// of them. For example, 200 groups of 2 labels give 400 and are reported, while
				// exactly 256 labels are not.
				caseCount += groups[i].getCaseLabels().Length;
			}
			if (caseCount > 256) {
				message(stmt, "AuditTMSSC.1", null);
			}
		}
	}
}
