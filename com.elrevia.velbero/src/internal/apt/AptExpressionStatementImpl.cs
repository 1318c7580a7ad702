/*
 * Wraps a single expression evaluated as a statement, built with kind 19 and visiting only that
 * expression.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptExpressionStatement;")]
	public class AptExpressionStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptExpressionStatement
	{
		private AptExpression expr;
		public virtual AptExpression getExpression()
		{
			return expr;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitExpressionStatement(this);
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(expr);
		}
		public AptExpressionStatementImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptExpression expr) : base(sourceAccessor, 19, ast)
		{
			this.expr = expr;
		}
		/// <summary>
		/// Accepts any AptExpressionStatement implementation and compares kind and expression,
		/// delegating to the expression's own Equals; a null expression equals only another null
		/// expression.
		/// </summary>
		public override bool Equals(System.Object o)
		{
			if (o is AptExpressionStatement)
			{
				AptExpressionStatement stmt = (AptExpressionStatement) o;
				return this.kind == stmt.getKind() && ((expr == null)?stmt.getExpression() == null:expr.Equals(stmt.getExpression()));
			}
			return false;
		}
	}
}
