/*
 * Reports calls resolving to java.lang.Thread.yield, matched by qualified name only; calls for
 * which getMethod returns null are ignored.
 */
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class AUY : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public AUY() : base(2) {
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr) {
			AptMethod method = expr.getMethod();
			if (method != null && "java.lang.Thread.yield".Equals(method.getQualifiedName()))
				message(expr, "AuditAUY.1", null);
		}
	}
} /* com.elrevia.velbero.audit.plugin */
