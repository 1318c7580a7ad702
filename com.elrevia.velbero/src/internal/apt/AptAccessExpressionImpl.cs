/*
 * Syntax-tree node for a member access through a reference expression. It caches the declaration
 * referenced by the reference's type and visits only the reference as its child. Equality compares
 * kind, cached declaration and reference, and the hash XORs the same fields.
 */
using java.lang;

namespace com.elrevia.velbero.@internal.apt
{
	using AptAccessExpression = com.elrevia.velbero.apt.AptAccessExpression;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAccessExpressionImpl : AptExpressionImpl, AptAccessExpression
	{

		private AptExpression reference;
		private AptDeclaration decl;

		public AptAccessExpressionImpl(AptSourceAccessor sourceAccessor, int kind, object ast, AptType type, AptExpression reference) : base(sourceAccessor, kind, ast, type)
		{
			this.reference = reference;
			// decl stays null when there is no reference or the kind is 155; for those nodes
			// getReferencedDeclaration returns null.
			if (reference != null && kind != com.elrevia.velbero.apt.AptObject.SIZEOF_EXPRESSION)
			{
				decl = reference.getType().getReferencedDeclaration();
			}
		}

		public virtual AptExpression getReference()
		{
			return reference;
		}

		public override AptDeclaration getReferencedDeclaration()
		{
			return decl;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitAccessExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression((AptExpression) reference);
		}

		public  override bool Equals(object o)
		{
			if (o is AptAccessExpressionImpl)
			{
				AptAccessExpressionImpl ae = (AptAccessExpressionImpl) o;
				// Two nodes are equal when their kinds match and both declarations and both
				// references are either both null or equal. For example, two accesses with null
				// decl and equal references are equal.
				return ((kind != ae.getKind()) || ((decl != null || ae.decl != null) &&(decl == null || !decl.Equals(ae.decl))) || ((reference != null || ae.reference != null) &&(reference == null || !reference.Equals(ae.reference))))?false: true;
			}
			return false;
		}

		public  override int GetHashCode()
		{
			// The XOR covers the same fields that equality compares, so equal nodes hash the same;
			// fields that are null are skipped.
			int val = kind;
			if (decl != null)
			{
				val ^= decl.GetHashCode();
			}
			if (reference != null)
			{
				val ^= reference.GetHashCode();
			}
			return val;
		}
	}
}
