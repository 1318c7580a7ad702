/*
 * A synchronized statement node of kind 5 that pairs the guarding expression with its body
 * statement. Visitors see the expression first, then the body.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptSynchronizedStatement;")]
	public class AptSynchronizedStatementImpl:AptStatementImpl, com.elrevia.velbero.apt.AptSynchronizedStatement
	{
		private com.elrevia.velbero.apt.AptExpression expr;
		private com.elrevia.velbero.apt.AptStatement body;

		public virtual com.elrevia.velbero.apt.AptExpression getExpression()
		{
			return expr;
		}

		public virtual com.elrevia.velbero.apt.AptStatement getBody()
		{
			return body;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSynchronizedStatement(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitExpression(expr);
			// The body is visited as a statement after the expression, so traversal follows the
			// order of the source.
			visitor.visitStatement(body);
		}

		/// <summary>
		/// Both parts are stored as given, and the kind is fixed at 5.
		/// </summary>
		public AptSynchronizedStatementImpl(AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptExpression expr, com.elrevia.velbero.apt.AptStatement body):base(sourceAccessor, 5, ast)
		{
			this.expr = expr;
			this.body = body;
		}
	}
}
