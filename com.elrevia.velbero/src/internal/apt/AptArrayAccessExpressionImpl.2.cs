using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
    /// <summary>A node of this type represents an integral array
    /// access expression.  A child node of this node is an expression
    /// representing the array and one representing the integral index
    /// into the array.</summary>

    public class AptArrayAccessExpressionImpl
        : AptExpressionImpl, AptArrayAccessExpression
    {

        /// <summary>The educated guess at the data the base array
        /// reference represents.</summary>

        private AptExpression baseExpression=null;

        /// <summary>An expression representing the index involved in
        /// the array access.</summary>

        private AptExpression index=null;


        public virtual AptExpression getBase()
        {
            return this.baseExpression;
        }

        /// <summary>
        /// Same as getBase; it is kept for callers of the older name.
        /// </summary>
        public virtual AptExpression getReference() // deprecated
        {
            return this.baseExpression;
        }

        public virtual AptExpression getIndex()
        {
            return this.index;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitArrayAccessExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // The base is visited before the index, matching source order. Neither is null-checked
            // here.
            visitor.visitExpression(baseExpression);
            visitor.visitExpression(index);
        }

        /// <summary>Construct a new instance of this class.</summary>

        public AptArrayAccessExpressionImpl(Object ast, AptType type,
                                            AptExpression @base,
                                            AptExpression index)
            : base(AptKind.ARRAYACCESS_EXPRESSION, ast, type)
        {
            // Both operands are stored as given; getBase and getIndex return them unchanged.
            this.baseExpression = @base;
            this.index = index;
        }

    } // end of class AptArrayAccessExpressionImpl

}
