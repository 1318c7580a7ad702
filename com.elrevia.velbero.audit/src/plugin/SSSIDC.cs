/*
 * Reports each switch statement that has no default group; the rule keeps no state from one switch
 * to the next.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	/// <summary>Audits code for <code>SSSIDC</code>: <em>Switch statement should include default clause</em>.
	/// <p>
	/// Switch statements should always include default branch.  In J2EE environment default
	/// branch may serve as entry points for additional services. Providing
	/// default branch is a good practice in this domain.</p>
	/// </summary> */
	public class SSSIDC:AuditRuleImpl {
		
		public SSSIDC():base(1) {
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt) {
			// A switch is reported whenever getDefaultGroup yields null, even if its cases cover
			// every possible value.
			if (stmt.getDefaultGroup() == null) {
				message(stmt, "AuditSSSIDC.1", null);
			}
		}
	}
}
