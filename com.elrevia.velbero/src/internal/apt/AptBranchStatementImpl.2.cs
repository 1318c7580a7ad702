using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type denotes a branch expression. This
    /// node may have one child, an expression. The child and kind are
    /// the same as for the RETURNEXPR type if and only if the target
    /// is a method.  Otherwise, no child is present and the target is
    /// a labelled statement.</summary>

    public class AptBranchStatementImpl : AptStatementImpl, AptBranchStatement
    {

        /// <summary>The label this branch goes to.  This label is null
        /// for break and continue statements without a label, and
        /// contains the implicit default label if the break or continue
        /// statement has an implicit label.</summary>

        private AptLabel label;

        /// <summary>The statement this branch statement jumps to.</summary>

        private AptStatement target;


        public virtual AptLabel getLabel()
        {
            return label;
        }

        public virtual AptStatement getTarget()
        {
            // A label overrides the stored target. With no label, the target given to the
            // constructor is used.
            return label == null ? this.target : label.getTarget();
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitBranchStatement(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // Only the label is visited, and it may be null; the target is not a child.
            visitor.visit(label);
        }

        public AptBranchStatementImpl(int kind, Object ast,
                                      AptLabel label, AptStatement target)
            : base(kind, ast)
        {
            this.label = label;
            this.target = target;

            // A label records every branch that uses it. The label must be an AptLabelImpl, or the
            // cast throws.
            if (label != null)
            {
                ((AptLabelImpl)label).addReference(this);
            }
        }

    } // end of class AptBranchStatementImpl

}
