/*
 * An expression that refers to the current object, optionally qualified by a base expression. Its
 * referenced class is not stored but read from the expression's type.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptSelfExpression;")]
	public class AptSelfExpressionImpl:AptExpressionImpl, com.elrevia.velbero.apt.AptSelfExpression
	{
		private com.elrevia.velbero.apt.AptExpression @base;

		public virtual com.elrevia.velbero.apt.AptClass getReferencedClass()
		{
			// type is the inherited expression type, so the class follows whatever type the node
			// was built with.
			return type.getReferencedClass();
		}

		public virtual com.elrevia.velbero.apt.AptExpression getBase()
		{
			return @base;
		}

		/// <summary>
		/// Builds an unqualified reference, with base left null.
		/// </summary>
		public AptSelfExpressionImpl(AptSourceAccessor sourceAccessor, int kind, Object ast, com.elrevia.velbero.apt.AptType type):this(sourceAccessor, kind, ast, type, null)
		{
		}

		public AptSelfExpressionImpl(AptSourceAccessor sourceAccessor, int kind, Object ast, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptExpression @base):base(sourceAccessor, kind, ast, type)
		{
			this.@base = @base;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSelfExpression(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitExpression(@base);
		}
	}
}
