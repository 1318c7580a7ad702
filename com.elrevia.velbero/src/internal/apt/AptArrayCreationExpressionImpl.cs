/*
 * Expression node that creates an array, kind 101, holding the dimension expressions and an
 * initializer. Children are visited dimensions first, then the initializer.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptArrayCreationExpression = com.elrevia.velbero.apt.AptArrayCreationExpression;
	using AptArrayInitializerExpression = com.elrevia.velbero.apt.AptArrayInitializerExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptArrayCreationExpressionImpl : AptExpressionImpl, AptArrayCreationExpression
	{
		private AptExpression[] dimensions;
		private AptArrayInitializerExpression initializer;

		public virtual int getNumberOfDimensions()
		{
			// Counts the dimension expressions, so dimensions must not be null; for example, two
			// dimension sizes give 2.
			return dimensions.Length;
		}

		public virtual AptExpression[] getDimensions()
		{
			return dimensions;
		}

		public virtual AptArrayInitializerExpression getInitializer()
		{
			return initializer;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitArrayCreationExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpressions(dimensions);
			// The initializer is passed to visitExpression whatever its value, after all
			// dimensions.
			visitor.visitExpression(initializer);
		}

		public AptArrayCreationExpressionImpl(AptSourceAccessor sourceAccessor, object ast, AptType type, AptExpression[] dimensions, AptArrayInitializerExpression initializer):base(sourceAccessor, 101, ast, type)
		{
			this.dimensions = dimensions;
			this.initializer = initializer;
		}
	}
}
