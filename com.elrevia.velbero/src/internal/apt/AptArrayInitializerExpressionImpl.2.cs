using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents an array initializer
    /// expression.  The children of this node are expressions
    /// describing the initializers.</summary>

    public class AptArrayInitializerExpressionImpl :
        AptExpressionImpl, AptArrayInitializerExpression
    {

        /// <summary>The expressions denoting the initializers.</summary>

        private AptExpression[] initializers = null;


        /// <summary>
        /// Returns the stored array itself, so a change made by a caller is seen by the node.
        /// </summary>
        public virtual AptExpression[] getInitializers()
        {
            return initializers;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitArrayInitializerExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // Initializers are visited in array order; a null array goes to the visitor unchecked.
            visitor.visitExpressions(initializers);
        }


        /// <summary>Construct a new instance of this class.</summary>

        public AptArrayInitializerExpressionImpl(Object ast,
                                                 AptType type,
                                                 AptExpression[] initializers)
            : base(AptKind.ARRAYINITIALIZER_EXPRESSION, ast, type)
        {
            // The array is stored as given and may be null.
            this.initializers = initializers;
        }

    } // end of class AptArrayInitializerExpressionImpl

}
