/*
 * Represents an expression built from two operand subexpressions, both fixed at construction. Its
 * constancy, equality and hash are all derived from the node kind plus both operands. Two
 * separately built nodes with the same kind and structurally equal operands therefore compare
 * equal. visitChildren passes the left operand to the visitor before the right.
 */
using System;

using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
using AptExpression = com.elrevia.velbero.apt.AptExpression;
using AptType = com.elrevia.velbero.apt.AptType;
using AptVisitor = com.elrevia.velbero.apt.AptVisitor;


namespace com.elrevia.velbero.@internal.apt
{
	public class AptBinaryExpressionImpl : AptExpressionImpl, AptBinaryExpression
	{
		public virtual AptExpression getLeftOperand()
		{
			return left;
		}

		public virtual AptExpression getRightOperand()
		{
			return right;
		}

		public override bool isConstant()
		{
			// Short-circuits, so when the left operand is not constant the right operand is never
			// asked.
			return left.isConstant() && right.isConstant();
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitBinaryExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(left);
			visitor.visitExpression(right);
		}

		public AptBinaryExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression left, AptExpression right, bool @checked):base(sourceAccessor, kind, ast, type)
		{
			this.left = left;
			this.right = right;
			// The checked flag is kept only as bit 64 of the inherited mask. Equals and
			// GetHashCode do not read it, so checked and unchecked nodes with equal operands
			// compare equal.
			if (@checked)
				mask |= 64;
		}

		public override bool Equals(System.Object o)
		{
			if (o is AptBinaryExpression)
			{
				AptBinaryExpression other = (AptBinaryExpression) o;
				return this.kind == other.getKind() &&
                    left.Equals(other.getLeftOperand()) &&
                    right.Equals(other.getRightOperand());
			}
			return false;
		}

		public override int GetHashCode()
		{
			return kind ^ ((left is System.String)?left.GetHashCode():(left != null) ? left.GetHashCode() : 0) ^ ((right is System.String)?right.GetHashCode():(right != null) ? right.GetHashCode() : 0);
		}

		private AptExpression left;
		private AptExpression right;
	}
}
