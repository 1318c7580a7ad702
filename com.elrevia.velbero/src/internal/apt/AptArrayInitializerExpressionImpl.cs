/*
 * Expression node for a braced list of array element initializers, kind 156. Its element
 * expressions are its only children, visited through visitExpressions.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptArrayInitializerExpression = com.elrevia.velbero.apt.AptArrayInitializerExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptArrayInitializerExpressionImpl : AptExpressionImpl, AptArrayInitializerExpression
	{
		/// <summary>
		/// getInitializers returns this same array.
		/// </summary>
		private AptExpression[] initializers;

		public virtual AptExpression[] getInitializers()
		{
			return initializers;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitArrayInitializerExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpressions(initializers);
		}

		public AptArrayInitializerExpressionImpl(AptSourceAccessor sourceAccessor, object ast, AptType type, AptExpression[] initializers):base(sourceAccessor, 156, ast, type)
		{
			this.initializers = initializers;
		}
	}
}
