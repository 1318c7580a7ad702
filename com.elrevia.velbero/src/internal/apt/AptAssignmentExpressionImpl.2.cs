using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents an assignment
    /// expression.  It is a specialized type of a BINEXPR.
    /// This node has two child expressions, representing the right
    /// and left hand side of the assignment. The kind will correspond
    /// to the actual assignment operator.</summary>

    public class AptAssignmentExpressionImpl
        : AptBinaryExpressionImpl, AptAssignmentExpression
    {

        /// <summary>Construct an instance of this class.</summary>

        public AptAssignmentExpressionImpl(int kind, Object ast,
                                           AptType type,
                                           AptExpression dst,
                                           AptExpression src,
                                           bool @checked)
            : base(kind, ast, type, dst, src, @checked)
        {
        }


        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitAssignmentExpression(this);
        }

        /// <summary>
        /// An assignment to a plain variable access has no side effect here. Any other target, such
        /// as a field or array element, counts as one.
        /// </summary>
        public override bool hasSideEffect()
        {
            int kind = getLeftOperand().getKind();

            return kind != AptKind.VARACCESS_EXPRESSION;
        }

    } // end of class AptAssignmentExpressionImpl

}
