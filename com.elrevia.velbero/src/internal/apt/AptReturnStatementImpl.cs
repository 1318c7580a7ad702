/*
 * A return statement node that holds the returned expression and hands it to visitors as its only
 * child.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptReturnStatement;")]
	public class AptReturnStatementImpl:AptStatementImpl, com.elrevia.velbero.apt.AptReturnStatement
	{
		private com.elrevia.velbero.apt.AptExpression expr;

		public virtual com.elrevia.velbero.apt.AptExpression getReturnExpression()
		{
			return expr;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitReturnStatement(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Only the expression is visited; a return statement has no statement children.
			visitor.visitExpression(expr);
		}

		/// <summary>
		/// Kind 7 is fixed here, so callers never pass a kind for return statements.
		/// </summary>
		public AptReturnStatementImpl(com.elrevia.velbero.@internal.apt.AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptExpression expr):base(sourceAccessor, 7, ast)
		{
			this.expr = expr;
		}
	}
}
