/*
 * Reports every call that resolves to java.lang.Thread.sleep. Calls whose target method cannot be
 * resolved give null and are skipped.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class AUS : AuditRule {

		public AUS() : base(2) {}

		public override void visitMethodCallExpression(AptMethodCallExpression expr) {
			AptMethod met = expr.getMethod();
			if (met != null) {
				string qname = met.getQualifiedName();
				if (qname.Equals("java.lang.Thread.sleep")) {
					message(expr, "AuditAUS.1", null);
				}
			}
		}
	}
}
