/*
 * Assignment node built on the binary-expression node, with the destination as left operand and
 * the source as right operand. Whether the assignment has a side effect depends on the kind of its
 * left operand and on which method declared the assigned variable.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAssignmentExpressionImpl : AptBinaryExpressionImpl, AptAssignmentExpression
	{

		public override void visit(AptVisitor visitor)
		{
			visitor.visitAssignmentExpression(this);
		}

		public override bool hasSideEffect()
		{
			AptExpression lop = getLeftOperand();

			switch (lop.getKind())
			{
				// For kind 141, a target marked with the OUTPUT or BY_REF bits always counts as a
				// side effect. Otherwise a variable declared in another method counts, while one
				// declared in this method, or a missing variable, does not.
				case com.elrevia.velbero.apt.AptObject.FORMAL_PARAMETER_ACCESS_EXPRESSION:
					if (((AptExpressionImpl) lop).areBitsSet(OUTPUT) || ((AptExpressionImpl) lop).areBitsSet(BY_REF))
					{
						return true;
					}
					AptVariable var = ((AptVariableAccessExpression) lop).getVariable();
					return (var == null || var.getDeclaringMethod() == getDeclaringMethod())?false: true;

				// Kind 140 uses only the declaring-method test.
				case com.elrevia.velbero.apt.AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION:
					AptVariable varx = ((AptVariableAccessExpression) lop).getVariable();
					return (varx == null || varx.getDeclaringMethod() == getDeclaringMethod())?false: true;

				default:
					// Every other target kind counts as having a side effect.
					return true;
			}
		}

		public AptAssignmentExpressionImpl(AptSourceAccessor sourceAccessor, int kind, object ast, AptType type, AptExpression dst, AptExpression src, bool @checked):base(sourceAccessor, kind, ast, type, dst, src, @checked)
		{
		}
	}
}
