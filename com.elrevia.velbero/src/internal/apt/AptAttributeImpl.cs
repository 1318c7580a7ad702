/*
 * Node for an attribute applied to a declaration, kind 509, holding a class reference and argument
 * expressions. getAttributeClass resolves the class through the reference on each call, and only
 * the arguments are visited as children.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptAttribute = com.elrevia.velbero.apt.AptAttribute;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAttributeImpl : AptObjectImpl, AptAttribute
	{
		private AptExpression[] parameters;
		private AptClassReference attribClassRef;

		public virtual AptClass getAttributeClass()
		{
			// attribClassRef must be set, because it is dereferenced here without a check.
			return attribClassRef.getClassDeclaration();
		}

		public virtual AptExpression[] getParameters()
		{
			return parameters;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitAttribute(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpressions(parameters);
		}

		public AptAttributeImpl(AptSourceAccessor sourceAccessor, object ast, AptClassReference attribClassRef, AptExpression[] parameters):base(sourceAccessor, 509, ast)
		{
			this.attribClassRef = attribClassRef;
			this.parameters = parameters;
		}
	}
}
