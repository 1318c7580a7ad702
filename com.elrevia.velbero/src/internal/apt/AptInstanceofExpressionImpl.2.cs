/*
 * Represents an instanceof test of kind 49, whose type is set to Boolean at construction; it keeps
 * the tested operand and the type checked against.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptInstanceofExpression;")]
	public class AptInstanceofExpressionImpl : AptExpressionImpl, AptInstanceofExpression
	{
		private AptType checkedType;
		private AptExpression expression;

		public virtual AptType getCheckedType()
		{
			return checkedType;
		}

		public virtual AptExpression getExpression()
		{
			return expression;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitInstanceofExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// Only the operand is visited, not the checked type.
			visitor.visitExpression(expression);
		}

		/// <summary>
		/// Constant exactly when the tested operand is constant.
		/// </summary>
		public override bool isConstant()
		{
			return expression.isConstant();
		}

		public AptInstanceofExpressionImpl(object ast, AptType type, AptExpression expr)
		:base(49, ast, AptTypeImpl.Boolean)
		{
			expression = expr;
			checkedType = type;
		}

		/// <summary>
		/// Equal only to another instance of this class with the same kind, an equal operand and an
		/// equal checked type; GetHashCode XORs the same three parts, so equal nodes hash alike.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o is AptInstanceofExpressionImpl)
			{
				AptInstanceofExpressionImpl other = (AptInstanceofExpressionImpl)o;
				return other.kind == kind && expression.Equals(other.expression) && checkedType.Equals(other.checkedType);
			}

			return false;
		}

		public override int GetHashCode()
		{
			return kind ^ (!((object)checkedType is string) ? checkedType.GetHashCode() : StringImpl.hashCode((string)(object)checkedType)) ^ (!((object)expression is string) ? expression.GetHashCode() : StringImpl.hashCode((string)(object)expression));
		}
	}
}
