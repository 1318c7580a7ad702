using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents an access to a member of a
    ///  Program Element. A child node of this node is an expression
    ///  which represents a Program Element (the access target).</summary>

    public class AptAccessExpressionImpl : AptExpressionImpl, AptAccessExpression
    {

        /// <summary>The explicit context of the access.</summary>

        private AptExpression reference = null;

        /// <summary>The member being referenced.  If the reference field is
        /// specified, this must be a member of this object's type.
        /// Otherwise it must be in the lexical scope of the
        /// expression.</summary>

        private AptDeclaration referencedDeclaration;

        /// <summary>Construct an instance of this class.</summary>

        public AptAccessExpressionImpl(int kind, Object ast,
                                       AptType type,
                                       AptExpression reference)
            : base(kind, ast, type)
        {
            // The reference must not be null here, since its type is dereferenced on the next
            // line; a null reference throws before the node is built.
            this.reference = reference;
            // The referenced declaration is taken from the static type of the reference, so it is
            // fixed at construction and does not follow later changes to the reference.
            this.referencedDeclaration = reference.getType().getReferencedDeclaration();
        }

        public virtual AptExpression getReference()
        {
            return reference;
        }

        public override AptDeclaration getReferencedDeclaration()
        {
            return referencedDeclaration;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitAccessExpression(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // Only the reference is visited; the referenced declaration is not a child and is
            // never walked from here.
            visitor.visitExpression(reference);
        }

        public override bool Equals(Object o)
        {
            if (o is AptAccessExpressionImpl)
            {
                AptAccessExpressionImpl other = (AptAccessExpressionImpl)o;
                // Two nodes are equal when kind, reference and referenced declaration all match,
                // with null equal only to null. The node type is not compared.
                return (this.kind == other.getKind() &&
                    ((reference == null && other.reference == null) ||
                         (reference != null && reference.Equals(other.reference))) &&
                    ((referencedDeclaration == null && other.referencedDeclaration == null) ||
                         (referencedDeclaration != null && referencedDeclaration.Equals(other.referencedDeclaration))));
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Both parts are combined with XOR, so hashes agree for equal nodes. The String branch
            // gives the same result as a plain GetHashCode call.
            int result = kind;

            if (referencedDeclaration != null)
            {
                Object o = referencedDeclaration;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            if (reference != null)
            {
                Object o = reference;
                result = result ^ ((o is String) ?
                                               ((String)o).GetHashCode() : (o.GetHashCode()));
            }

            return result;
        }

    } // end of class AptAccessExpressionImpl

}
