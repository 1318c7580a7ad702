/*
 * Reports each variable whose live area is disjoint and passes the variable's name to the message;
 * out and ref parameters are skipped.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>Audits code for <code>TVUSP</code>: <em>Temporary variable uses stack pointer</em>.
	/// <p>
	/// In general, when a JVM allocates space for a temporary variable, it does not overlap
	/// it with other variables or temporary variables.  This takes up stack space.  If a
	/// programmer doesn't reuse a variable box by assigning a new value to it and instead
	/// defines a new variable box or contrives a complicated expression, the javac compiler
	/// might have to allocate a stack space for this temporary variable.  Here is one case to
	/// watch for: if your code assigns a new value to a variable if and only if it's
	/// type is a subclass of the variable's declared type, the code probably needs another
	/// variable to hold the result.</p>
	/// </summary> */
	public class TVUSP:AuditRuleImpl {
		
		public TVUSP():base(4100) {
		}
		
		public override void  visitVariable(AptVariable var) {
			if (var.isOutParameter() || var.isRefParameter()) {
				return ;
			}
			// The decision rests entirely on hasDisjointLiveArea, and one message is issued per
			// variable however many separate live areas it has.
			if (var.hasDisjointLiveArea()) {
				message(var, "AuditTVUSP.1", new Object[]{var.getName()});
			}
		}
	}
}
