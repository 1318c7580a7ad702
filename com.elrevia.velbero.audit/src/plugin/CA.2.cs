/*
 * Reports assignments whose left or right operand contains an expression that filter rejects.
 * filter walks operands recursively: kinds 27, 28, 72 and 73 end the walk as accepted, and kinds
 * 85 to 88 are always rejected. The twelve listed kinds are rejected unless Strict is off and both
 * the expression and its parent are of kind 29.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {

	public class CA : AuditRule {
		private bool strict;

		public CA() : base(2) {}

		public override void setParameters(IParameterRegistry registry) {
			strict = registry.getBooleanValue("Strict", false);
		}
		
		public override void visitAssignmentExpression(AptAssignmentExpression expr) {
			// An assignment nested anywhere inside a kind-29 expression is skipped entirely. The
			// walk stops at the first ancestor that is not an expression.
			for (AptObject parent = expr.getParent();
				 parent is AptExpression; parent = parent.getParent()) {
				if (parent.getKind() == 29) {
					return;
				}
			}
			if (!filter(expr.getLeftOperand()) || !filter(expr.getRightOperand()))
				message(expr, "AuditCA.1", null);
		}

		private bool filter(AptExpression expr) {
			if (expr == null)
				return true;
				
			switch (expr.getKind()) {
				case 28:
				case 72:
				case 27:
				case 73:
					return true;
				case 29:
				case 33:
				case 38:
				case 40:
				case 37:
				case 39:
				case 31:
				case 32:
				case 30:
				case 35:
				case 36:
				case 34:
					if (strict || !isSynthesized(expr) || !isSynthesized(expr.getParent())) {
						return false;
					}
					break;
				case 86:
				case 85:
				case 88:
				case 87:
					return false;
			}
			AptExpression[] operands = expr.getOperands();
			for (int i = 0; i < operands.Length; ++i) {
				if (!filter(operands[i])) {
					return false;
				}
			}
			return true;
		}

		private bool isSynthesized(AptObject expr) {
			return expr.getKind() == 29;
		}
	}
}
