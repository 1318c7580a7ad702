/*
 * Represents a conditional expression made of a test, a true branch and a false branch, with its
 * result type passed to the expression base. visit dispatches the node itself to the visitor.
 * visitChildren then walks the three parts in a fixed order: the test first, then the true branch,
 * then the false branch, each through visitExpression.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptConditionalExpression;")]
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
			visitor.visitExpression(testExpr);
			visitor.visitExpression(trueExpr);
			visitor.visitExpression(falseExpr);
		}

		public AptConditionalExpressionImpl(System.Object ast, AptType type, AptExpression testExpr, AptExpression trueExpr, AptExpression falseExpr)
			: base(AptKind.ConditionalExpression, ast, type)
		{
			this.testExpr = testExpr;
			this.trueExpr = trueExpr;
			this.falseExpr = falseExpr;
		}
	}
}
