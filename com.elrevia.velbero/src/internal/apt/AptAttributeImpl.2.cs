using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents an attribute. Its
    /// children denote the attribute parameter values, and the
    /// attribute class is denoted by attribClassRef which is a
    /// reference rather than a declaration because attribute
    /// declaration may not be parsed while the attribute is parsed
    /// because of circularity problems.</summary>

    public class AptAttributeImpl : AptObjectImpl, AptAttribute
    {

        /// <summary>The parameters decorating the attribute.
        /// At this point the same syntax as for an annotation must
        /// be used.</summary>

        private AptExpression[] parameters=null;

        /// <summary>For attributes, this member refers to the class
        /// that declares the type of the attribute.</summary>

        private AptClassReference attributeClassRef=null;


        /// <summary>
        /// Resolves the class through its reference when called, since it may not have been parsed
        /// when the attribute was built. A null reference throws.
        /// </summary>
        public virtual AptClass getAttributeClass()
        {
            return this.attributeClassRef.getClassDeclaration();
        }

        public virtual AptExpression[] getParameters()
        {
            return this.parameters;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitAttribute(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // Only the parameters are visited; the attribute class is not a child.
            visitor.visitExpressions(this.parameters);
        }

        /// <summary>
        /// The class is kept as a reference and is not resolved at construction.
        /// </summary>
        public AptAttributeImpl(Object ast,
                                AptClassReference attribClassRef,
                                AptExpression[] parameters)
            : base(AptKind.ATTRIBUTE, ast)
        {
            this.attributeClassRef = attribClassRef;
            this.parameters = parameters;
        }

    } // end of class AptAttributeImpl

}
