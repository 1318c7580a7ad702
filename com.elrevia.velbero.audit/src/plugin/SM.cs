/*
 * Reports synchronized methods, except those accepted by Util.isReadWriteMethod and those
 * overriding a method that is itself synchronized, so only the topmost synchronized declaration in
 * a hierarchy is flagged.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>SM</code>: <em>synchronized methods</em>.
	/// <p>
	/// The <code>synchronized</code> method modifier limits access to the
	/// method but imposes a penalty: a particular Java implementation's
	/// run-time system must keep track of the ownership of a lock on the
	/// object and must check whether the lock has been given up cleanly
	/// even if a program doesn't exactly synchronize uses of a shared
	/// variable.  If the invoking thread doesn't get the lock, it will be
	/// suspended, consuming a small amount of memory.</p>
	/// </summary> */
	public class SM:AuditRuleImpl {
		
		public SM():base(4) {
		}
		
		public override void  visitMethod(AptMethod method) {
			if (method.isSynchronized() && !Util.isReadWriteMethod(method)) {
				// One synchronized overridden method is enough to suppress the message; when
				// nothing is overridden, the loop is skipped and the method is reported.
				AptMethod[] overridden = method.getOverridden();
				for (int i = 0; i < overridden.Length; i++) {
					if (overridden[i].isSynchronized()) {
						return ;
					}
				}
				message(method, "AuditSM.1", new Object[]{method});
			}
		}
	}
}
