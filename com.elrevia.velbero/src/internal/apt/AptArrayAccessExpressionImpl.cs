/*
 * Expression node for indexing an array, kind 102, holding the array expression and its index
 * expressions. getBase and getReference return the same expression. Children are visited base
 * first, then the indexes in order.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptArrayAccessExpression = com.elrevia.velbero.apt.AptArrayAccessExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptArrayAccessExpressionImpl : AptExpressionImpl, AptArrayAccessExpression
	{
		private AptExpression @base;
		private AptExpression[] index;

		public virtual AptExpression getBase()
		{
			return @base;
		}

		public virtual AptExpression getReference()
		{
			return @base;
		}

		public virtual AptExpression[] getIndex()
		{
			return index;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitArrayAccessExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(@base);
			// index is read directly, so it must not be null; an empty index array visits only the
			// base.
			for (int i = 0; i < index.Length; i++)
			{
				visitor.visitExpression(index[i]);
			}
		}

		public AptArrayAccessExpressionImpl(AptSourceAccessor sourceAccessor, object ast, AptType type, AptExpression @base, AptExpression[] index):base(sourceAccessor, 102, ast, type)
		{
			this.@base = @base;
			this.index = index;
		}
	}
}
