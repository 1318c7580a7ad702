/*
 * Reports each call resolving to java.lang.Thread.yield, skipping calls whose method resolves to
 * null.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class AUY : AuditRule {

		public AUY() : base(2) {}
		
		public override void visitMethodCallExpression(AptMethodCallExpression expr) {
			AptMethod met = expr.getMethod();
			if (met != null && met.getQualifiedName().Equals("java.lang.Thread.yield")) {
				message(expr, "AuditAUY.1", null);
			}
		}
	}
}
