/*
 * Represents a type test on an expression; the node's own result type is always Boolean, while the
 * tested type sits in a separate private field that hides the inherited type field.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptInstanceofExpression;")]
	public class AptInstanceofExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptInstanceofExpression
	{
		/// <summary>
		/// Not the inherited type field: getType returns Boolean, getCheckedType returns this one.
		/// </summary>
		private AptType type;
		private AptExpression expr;
		public virtual AptType getCheckedType()
		{
			return type;
		}
		public virtual AptExpression getExpression()
		{
			return expr;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitInstanceofExpression(this);
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(expr);
		}
		/// <summary>
		/// Overrides the base rule so no type test is ever constant, whatever the language.
		/// </summary>
		public override bool isConstant()
		{
			return false;
		}
		public AptInstanceofExpressionImpl(AptSourceAccessor sourceAccessor, int code, System.Object ast, AptType type, AptExpression expr) : base(sourceAccessor, code, ast, AptTypeImpl.Boolean)
		{
			this.expr = expr;
			this.type = type;
		}
		/// <summary>
		/// Equality requires the same kind, an equal tested expression and an equal checked type;
		/// GetHashCode combines the same three with XOR.
		/// </summary>
		public override bool Equals(System.Object o)
		{
			if (o is AptInstanceofExpressionImpl)
			{
				AptInstanceofExpressionImpl other = (AptInstanceofExpressionImpl) o;
				return other.kind == kind && expr.Equals(other.expr) && type.Equals(other.type);
			}
			return false;
		}
		public override int GetHashCode()
		{
			return kind ^ ((System.Object)type is System.String?com.ms.vjsharp.lang.StringImpl.hashCode((System.String)(System.Object) type):com.ms.vjsharp.lang.ObjectImpl.hashCode((System.Object) type)) ^ ((System.Object)expr is System.String?com.ms.vjsharp.lang.StringImpl.hashCode((System.String)(System.Object) expr):com.ms.vjsharp.lang.ObjectImpl.hashCode((System.Object) expr));
		}
	}
}
