/*
 * Reports kind-10 loops whose initializer list or update list is longer than the Maximum
 * parameter, with at most one message per loop.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {
	public class CIUCFL : AuditRule {
		private long maximum;

		public CIUCFL() : base(1) { }

		public override void setParameters(IParameterRegistry registry) {
			maximum = registry.getIntegerValue("Maximum", -1L);
		}

		public override void visitLoopStatement(AptLoopStatement stmt) {
			// The default of -1 turns the rule off. With Maximum 1, a loop with two initializers
			// is reported.
			if (stmt.getKind() != 10 || maximum < 0) {
				return;
			}
			if (stmt.getInitializers().Length > maximum) {
				message(stmt, "AuditCIUCFL.1", null);
			} else if (stmt.getUpdateStatements().Length > maximum) {
				message(stmt, "AuditCIUCFL.1", null);
			}
		}
	}
}
