using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents a java "instanceof" 
    /// expression. This node has one child expression.  The type of this node is
    /// the tested type.</summary>

    public class AptAsExpressionImpl
       : AptExpressionImpl, AptInstanceofExpression
    {

        /// <summary>The expression that provides the value on which
        /// the <code>instanceof</code> test is run.</summary>

        private AptExpression expression = null;

        /// <summary>
        /// The checked type is the node's own type, so it is not a separate field.
        /// </summary>
        public virtual AptType getCheckedType()
        {
            return this.type;
        }

        public virtual AptExpression getExpression()
        {
            return expression;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitInstanceofExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            visitor.visitExpression(expression);
        }

        /// <summary>
        /// The test counts as constant whenever its operand does, whatever type is tested.
        /// </summary>
        public override bool isConstant()
        {
            return (expression.isConstant());
        }

        public AptAsExpressionImpl(Object ast, AptType type,
                                   AptExpression expr)
            : base(AptKind.INSTANCEOF_EXPRESSION, ast, type)
        {
            this.expression = expr;
        }

        public override bool Equals(Object o)
        {
            if (o is AptAsExpressionImpl)
            {
                AptAsExpressionImpl other = (AptAsExpressionImpl)o;
                // Both the expression and the type must be non-null, or Equals and GetHashCode
                // throw. Equality needs the same kind, operand and tested type.
                return (this.kind == other.kind &&
                    this.expression.Equals(other.expression) &&
                    this.type.Equals(other.type));
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Kind, type and operand are combined with XOR, matching the fields compared in
            // Equals.
            int result = kind;

            {
                Object o = type;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            {
                Object o = expression;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            return result;
        }

    } // end of class AptAsExpressionImpl

}
