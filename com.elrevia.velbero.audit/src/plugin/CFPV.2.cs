/*
 * Reports binary expressions of kind 60 or 61 where either operand has a non-array type of kind
 * 119 or 120.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class CFPV : AuditRule {

		public CFPV() : base(2) {}

		public override void visitBinaryExpression(AptBinaryExpression expr) {
			if (expr.getKind() == 60 ||
				expr.getKind() == 61) {
				if (isFloatingPoint(expr.getLeftOperand()) ||
					isFloatingPoint(expr.getRightOperand())) {
					message(expr, "AuditCFPV.1", null);
				}
			}
		}

		private bool isFloatingPoint(AptExpression expr) {
			AptType type = expr.getType();
			// An array type is excluded even when its element type has one of these kinds.
			if (type.getNumberOfArrayDimensions() != 0) {
				return false;	// array type
			}
			return type.getKind() == 119 ||
					type.getKind() == 120;
		}
	}
}
