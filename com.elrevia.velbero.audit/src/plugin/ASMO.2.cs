/*
 * Flags a static member that is reached through an instance expression instead of its class name,
 * and attaches an automatic fix. visitAccessExpression resolves the declaration and asks
 * isStaticVariableAccessedByRef whether the qualifier is an instance. It then picks message
 * AuditASMO.1 for variables or AuditASMO.2 for other members, and builds the fix from that
 * message.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class ASMO : AuditRule {

		public ASMO() : base(2) {}

		public override void visitAccessExpression(AptAccessExpression expr) {
			AptExpression target = expr.getReference();
			if (target != null) {
				AptDeclaration decl = expr.getReferencedDeclaration();
				if (isStaticVariableAccessedByRef(decl, target)) {
					IAuditMessage msg;
					if (decl is AptVariable) {
						msg = message(expr, "AuditASMO.1", new object[] {decl});
					} else {
						msg = message(expr, "AuditASMO.2", new object[] {decl});
					}
						
					// The fix is built only when a message was returned. It deletes the
					// qualifier's text and inserts the declaring class's name in its place.
					if (msg != null) {
						ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
						fix.remove(target.getPosition());
						fix.insert(decl.getDeclaringClass().getName());
					}
				}
			}
		}
		
		/// <summary>
		/// Returns <code>true</code> if the specified field is static aqnd is accessed via 
		/// an instance expression, not a type name.
		/// </summary>
		private bool isStaticVariableAccessedByRef(AptDeclaration decl, AptExpression reference) {
			if (decl != null && decl.isStatic()) {
				if (reference.getKind() == 78 ||
					reference.getKind() == 77) {
					return true;
				}
				// Reference kinds 78 and 77 count as instance access without any lookup. Any other
				// qualifier that resolves to something other than a class, including null, also
				// counts.
				AptDeclaration refDecl = reference.getReferencedDeclaration();
				if (!(refDecl is AptClass)) {
					// it is accessed via expression
					return true;
				}
			}
			return false;
		}

	}
}
