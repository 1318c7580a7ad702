using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents a cast expression and
    ///  is specialization of AptUnaryExpression.  The kind field takes on
    ///  two values: CAST if an expression is cast to a type, and WIDEN if
    ///  its type is an integral widening type resulting from numeric
    ///  promotion.</summary>

    public class AptCastExpressionImpl : AptUnaryExpressionImpl, AptCastExpression
    {

        public virtual bool isImplicitCast()
        {
            // Implicit casts are told apart only by their kind.
            return (kind == AptKind.IMPLCAST_EXPRESSION ? true : false);
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitCastExpression(this);
        }

        public override AptType getRuntimeType()
        {
            // An implicit cast keeps its operand's runtime type, since it only widens.
            return kind == AptKind.IMPLCAST_EXPRESSION ?
                               operand.getRuntimeType() : base.getRuntimeType();
        }

        public override AptType getExplicitType()
        {
            // For an implicit cast, the explicit type is the operand's type rather than the
            // promoted type.
            return isImplicitCast() ? operand.getType() : getType();
        }

        public override bool Equals(Object o)
        {
            if (o is AptCastExpressionImpl)
            {
                AptCastExpressionImpl other = (AptCastExpressionImpl)o;
                return (this.kind == other.kind &&
                    this.operand.Equals(other.operand) &&
                     this.type.Equals(other.type));
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int result = kind;

            {
                Object o = operand;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            {
                Object o = type;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            return result;
        }

        public AptCastExpressionImpl(int kind, Object ast,
                                     AptType type, AptExpression expr)
            : base(kind, ast, type, expr, false)
        {
        }

        /// <summary>
        /// Implicit casts reuse the operand's underlying object because they have no syntax of
        /// their own.
        /// </summary>
        public AptCastExpressionImpl(AptType type, AptExpression expr)
            : this(AptKind.IMPLCAST_EXPRESSION, expr.getUnderlyingObject(), type, expr)
        {
        }


        public override bool isConstant()
        {
            // Constant only for a built-in target type with a constant operand.
            return type.isBuitlinType() && operand.isConstant() ? true : false;
        }

    } // end of class AptCastExpressionImpl

}
