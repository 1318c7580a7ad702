/*
 * Expression node that takes the address of its base expression, created with kind 178. It reports
 * itself to visitors as an access expression and visits only the base as its child.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptAddressOfExpression = com.elrevia.velbero.apt.AptAddressOfExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAddressOfExpressionImpl : AptExpressionImpl, AptAddressOfExpression
	{
		/// <summary>
		/// The same value is returned by getReference.
		/// </summary>
		public AptExpression @base;

		public virtual AptExpression getReference()
		{
			return @base;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitAccessExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(@base);
		}

		public AptAddressOfExpressionImpl(AptSourceAccessor sourceAccessor, object ast, AptType type, AptExpression @base):base(sourceAccessor, 178, ast, type)
		{
			this.@base = @base;
		}
	}
}
