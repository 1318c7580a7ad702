/*
 * A throw statement node of kind 8 that holds the thrown expression.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptThrowStatement;")]
	public class AptThrowStatementImpl:AptStatementImpl, com.elrevia.velbero.apt.AptThrowStatement
	{
		private com.elrevia.velbero.apt.AptExpression expr;

		public virtual com.elrevia.velbero.apt.AptExpression getExpression()
		{
			return expr;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitThrowStatement(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// A throw may be built without an expression. It then has no children, and the visitor
			// is not called.
			if (expr != null)
			{
				visitor.visitExpression(expr);
			}
		}

		public AptThrowStatementImpl(AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptExpression expr):base(sourceAccessor, 8, ast)
		{
			this.expr = expr;
		}
	}
}
