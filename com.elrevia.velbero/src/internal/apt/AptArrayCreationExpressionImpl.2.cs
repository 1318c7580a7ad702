using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents an array creation
    /// expression.  Child nodes of this node include an array
    /// "initializer" expression which may be null.</summary>

    public class AptArrayCreationExpressionImpl
       : AptExpressionImpl, AptArrayCreationExpression
    {

        /// <summary>The expressions denoting the array dimensions.</summary>

        private AptExpression[] dimensions = null;

        /// <summary>The expression denoting the initialization of
        /// the array.</summary>

        private AptArrayInitializerExpression initializer;


        public virtual int getNumberOfDimensions()
        {
            // Throws if the node was built with a null dimensions array; an empty array gives
            // zero.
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

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitArrayCreationExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // Dimensions are visited first, then the initializer, which may be null and is passed
            // to the visitor as is.
            visitor.visitExpressions(dimensions);
            visitor.visitExpression((AptExpression)initializer);
        }

        /// <summary>Construct a new instance of this class.</summary>

        public AptArrayCreationExpressionImpl(Object ast, AptType type,
                                              AptExpression[] dimensions,
                                              AptArrayInitializerExpression initializer)
            : base(AptKind.ARRAYCREATION_EXPRESSION, ast, type)
        {
            // The arrays are kept by reference, so callers share them with the node.
            this.dimensions = dimensions;
            this.initializer = initializer;
        }

    } // end of class AptArrayCreationExpressionImpl

}
