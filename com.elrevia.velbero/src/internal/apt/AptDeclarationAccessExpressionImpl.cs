/*
 * Expression node for accessing a field or method through an optional target expression; the
 * referenced declaration is resolved through the stored reference.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a declaration access expression (field accesses + method accesses)
	/// </summary>
	public class AptDeclarationAccessExpressionImpl : AptExpressionImpl, AptDeclarationAccessExpression
	{
		private AptDeclarationReference @ref;

		private AptExpression @base;
		public AptDeclarationAccessExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression @base, AptDeclarationReference @ref) : base(sourceAccessor, kind, ast, type)
		{
			this.@base = @base;
			this.@ref = @ref;
		}
		public virtual AptExpression getReference()
		{
			return null;
		}
		
		public override AptDeclaration getReferencedDeclaration()
		{
			return @ref.getDeclaration();
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitAccessExpression(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// With no target expression there is no child to visit.
			if (@base != null)
				visitor.visitExpression(@base);
		}
		public virtual AptExpression getTarget()
		{
			return @base;
		}
		
		public  override bool Equals(Object o)
		{
			if (o is AptDeclarationAccessExpressionImpl)
			{
				AptDeclarationAccessExpressionImpl other = (AptDeclarationAccessExpressionImpl) o;
				// Equality uses only the kind and the reference, not the target, so accesses to
				// the same declaration through different targets compare equal. GetHashCode
				// combines the same two values, which keeps hashing consistent with Equals.
				return (kind == other.getKind() && @ref.Equals(other.@ref));
			}
			return false;
		}
		
		public override int GetHashCode()
		{
			return kind ^ @ref.GetHashCode();
		}
	}
}
