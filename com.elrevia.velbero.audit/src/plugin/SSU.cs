/*
 * Reports a switch whose selector refers to a declaration owned directly by the class that
 * contains the switch.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin {
	/// <summary>Audits code for <code>SSU</code>: <em>Use of switch statement</em>.
	/// <p>
	/// Virtual method calls are far faster than switch, if-then-else, and
	/// equals/compareTo.  In addition, if a value decides which one of a set of
	/// classes to instantiate, a virtual method call can do the same quickly and
	/// elegantly.</p>
	/// </summary> */
	public class SSU:AuditRuleImpl {
		
		public SSU():base(1) {
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt) {
			AptExpression selector = stmt.getSelector();
			// A selector of kind 170 is unwrapped, so the declaration checked is that of its
			// reference expression.
			if (((AptObject) selector).getKind() == AptObject.INDIRECT_EXPRESSION) {
				selector = ((AptAccessExpression) selector).getReference();
			}
			AptDeclaration varDecl = selector.getReferencedDeclaration();
			// Unresolved selectors, and declarations whose parent is anything other than that
			// class, are not reported.
			if (varDecl != null && ((AptObject) varDecl).getParent() == ((AptObject) stmt).getDeclaringClass()) {
				message(stmt, "AuditSSU.1", null);
			}
		}
	}
}
