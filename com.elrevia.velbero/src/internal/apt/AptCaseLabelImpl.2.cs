using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type denotes a labelled statement,
    /// that is, statement that may be the target of a java break or
    /// java continue statement. The type of this node is the body of
    /// the labelled node.</summary>

    public class AptCaseLabelImpl
        : AptLabelImpl, AptCaseLabel
    {

        /// <summary>The condition whose value must match that of the
        /// expression which has a <code>switch<code> statement to
        /// select this case label.</summary>

        private AptExpression condition;


        public virtual AptExpression getCondition()
        {
            return condition;
        }

        /// <summary>
        /// A null condition marks the default case.
        /// </summary>
        public virtual bool isDefault()
        {
            return condition == null ? true : false;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitCaseLabel(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // For the default case a null condition is passed to the visitor.
            visitor.visitExpression(condition);
        }

        public AptCaseLabelImpl(Object ast, AptExpression condition)
            : base(AptKind.CASELABEL, ast, null)
        {
            this.condition = condition;
        }

    } // end of class AptCaseLabelImpl

}
