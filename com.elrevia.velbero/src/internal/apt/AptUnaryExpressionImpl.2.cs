/*
 * Represents a unary expression of a given kind over one operand. Side effects are detected from
 * the kind code, and equality is based on the kind and the operand.
 */
using System;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptUnaryExpression;")]
	public class AptUnaryExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptUnaryExpression
	{
		virtual public com.elrevia.velbero.apt.AptExpression getOperand()
		{
			return operand;
		}

		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitUnaryExpression(this);
		}

		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitExpression(operand);
		}

		public override bool hasSideEffect()
		{
			// Only kind codes 85 to 88 count as having a side effect; any other kind returns false
			// whatever the operand is.
			return(this.kind == 85 || this.kind == 86 || this.kind == 87 || this.kind == 88);
		}

		public AptUnaryExpressionImpl(int kind, object ast, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptExpression operand, bool @checked) : base(kind, ast, type)
		{
			this.operand = operand;
			if (@checked)
			{
				// When checked is true, bit 64 is set in the inherited mask.
				mask |= 64;
			}
		}
		public com.elrevia.velbero.apt.AptExpression operand;

		public override bool Equals(System.Object o)
		{
			if (o is com.elrevia.velbero.apt.AptUnaryExpression)
			{
				com.elrevia.velbero.apt.AptUnaryExpression u = (com.elrevia.velbero.apt.AptUnaryExpression) o;
				// Equality compares the kind and the operand but not the result type. GetHashCode
				// XORs the same two inputs so that it stays consistent with Equals.
				return this.kind == u.getKind() && operand.Equals(u.getOperand());
			}
			return false;
		}

		public override int GetHashCode()
		{
			int h = this.kind;
			h ^= operand.GetHashCode();
			return h;
		}

	}
}
