/*
 * Reports any native method that also has sources, naming the method in AuditAUN.1.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class AUN : AuditRule {

		public AUN() : base(4) {}

		public override void visitMethod(AptMethod method) {
			if (method.isNative() && method.hasSources()) {
				message(method, "AuditAUN.1", new object[] {method});
			}
		}
	}
}
