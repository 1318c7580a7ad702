/*
 * Reports a call made in a constructor, either without a target or through a self expression, to
 * an abstract method declared in the same class as that constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class CAMC : AuditRule {

		public CAMC() : base(2) { }

		public override void visitMethodCallExpression(AptMethodCallExpression call) {
			// check non-overriden abstract method called in constructor
			if (call.getTarget() == null || call.getTarget() is AptSelfExpression) {
				AptMethod caller = call.getDeclaringMethod();
				// A call outside any method gives a null caller and is skipped.
				if (caller != null && caller.isConstructor()) {
					AptMethod callee = call.getMethod();
					if (callee != null &&
						callee.isAbstract() &&
						callee.getDeclaringClass() == caller.getDeclaringClass()) {
						message(call, "AuditCAMC.1", new object [] {callee});
					}
				}
			}
		}
	}
}
