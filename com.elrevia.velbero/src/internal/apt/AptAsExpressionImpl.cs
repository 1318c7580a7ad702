/*
 * Expression node for an 'as' type test, kind 124, presented to visitors as an instanceof
 * expression. The checked type is the node's own type, constancy follows the operand, and equality
 * and hash use kind, operand and type.
 */
using java.lang;

namespace com.elrevia.velbero.@internal.apt
{
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptInstanceofExpression = com.elrevia.velbero.apt.AptInstanceofExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAsExpressionImpl : AptExpressionImpl, AptInstanceofExpression
	{
		private AptExpression expr;

		public virtual AptType getCheckedType()
		{
			// This is the same object as the node's result type.
			return type;
		}

		public virtual AptExpression getExpression()
		{
			return expr;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitInstanceofExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(expr);
		}

		public override bool isConstant()
		{
			return expr.isConstant();
		}

		public AptAsExpressionImpl(AptSourceAccessor sourceAccessor, object ast, AptType type, AptExpression expr) : base (sourceAccessor, 124, ast, type)
		{
			this.expr = expr;
		}

		public  override bool Equals(object o)
		{
			if (o is AptAsExpressionImpl)
			{
				AptAsExpressionImpl other = (AptAsExpressionImpl) o;
				// Equal when kinds, operands and types all match; expr and type are dereferenced
				// here and in GetHashCode, so both must be non-null.
				return ((other.kind != kind) || (!expr.Equals(other.expr)) || (!type.Equals(other.type)))?false: true;
			}
			return false;
		}

		public  override int GetHashCode()
		{
			return kind ^ type.GetHashCode() ^ expr.GetHashCode();
		}
	}
}
