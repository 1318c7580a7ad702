using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents a binary
    /// expression. This node has two child expressions: the left and
    /// the right operand.  The kind corresponds to the binary
    /// operator (+=,-=,*=,/=,%=,^=,|=,&=,%) to the right operand after
    /// extracting the value of the left operand.</summary>

    public class AptBinaryExpressionImpl : AptExpressionImpl, AptBinaryExpression
    {

        private AptExpression left;
        private AptExpression right;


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
            // Constant only when both operands are constant; either operand being null throws.
            return (left.isConstant() && right.isConstant()) ? true : false;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitBinaryExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // The left operand is visited before the right one.
            visitor.visitExpression(left);
            visitor.visitExpression(right);
        }

        /// <summary>Construct an instance of this class.</summary>

        public AptBinaryExpressionImpl(int kind, Object ast, AptType type,
                                       AptExpression left, AptExpression right,
                                       bool @checked)
            : base(kind, ast, type)
        {
            this.left = left;
            this.right = right;

            // The checked flag is recorded as a mask bit shared with statements, not as a field.
            if (@checked)
            {
                mask |= AptStatementImpl.CHECKED_MASK;
            }
        }

        public override bool Equals(Object o)
        {
            // Any AptBinaryExpression can be equal, including assignments. Operands are compared
            // through the interface getters and must be non-null.
            if (o is AptBinaryExpression)
            {
                AptBinaryExpression other = (AptBinaryExpression)o;
                return (this.kind == other.getKind() &&
                    this.left.Equals(other.getLeftOperand()) &&
                    this.right.Equals(other.getRightOperand()));
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // XOR of kind and both operands. Swapped operands give the same hash, but Equals still
            // tells them apart.
            int result = kind;

            {
                Object o = left;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            {
                Object o = right;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            return result;
        }

    } // end of class AptBinaryExpressionImpl

}
