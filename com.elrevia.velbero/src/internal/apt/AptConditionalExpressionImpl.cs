/*
 * Expression node for the ternary operator, holding its test, true and false operands together
 * with the result type given to the constructor.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a conditional expression, the so called '?' and ':' operators.
	/// </summary>
	public class AptConditionalExpressionImpl : AptExpressionImpl, AptConditionalExpression
	{
		private AptExpression testExpr;
		private AptExpression trueExpr;
		private AptExpression falseExpr;
		public virtual AptExpression getTestExpression()
		{
			return testExpr;
		}
		public virtual AptExpression getTrueExpression()
		{
			return trueExpr;
		}
		public virtual AptExpression getFalseExpression()
		{
			return falseExpr;
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitConditionalExpression(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// Children are visited in source order with the test first, so a visitor sees the
			// condition before either branch; both branches are always visited, whatever the test.
			visitor.visitExpression(testExpr);
			visitor.visitExpression(trueExpr);
			visitor.visitExpression(falseExpr);
		}

		public AptConditionalExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptType type, AptExpression testExpr, AptExpression trueExpr, AptExpression falseExpr) : base(sourceAccessor, 136, ast, type)
		{
			this.testExpr = testExpr;
			this.trueExpr = trueExpr;
			this.falseExpr = falseExpr;
		}
	}
}
