/*
 * Represents a return statement that holds the returned expression and hands it to visitors.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptReturnStatement;")]
	public class AptReturnStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptReturnStatement
	{
		private com.elrevia.velbero.apt.AptExpression returnExpr;

		virtual public com.elrevia.velbero.apt.AptExpression getReturnExpression()
		{
			return ((com.elrevia.velbero.apt.AptExpression)returnExpr);
		}

		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitReturnStatement(this);
		}

		/// <summary>
		/// The returned expression is the only child passed on; the base statement's visitChildren
		/// is not called here.
		/// </summary>
		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitExpression(returnExpr);
		}

		public AptReturnStatementImpl(object ast, com.elrevia.velbero.apt.AptExpression expr) : base(7, ast)
		{
			
			this.returnExpr = expr;
		}
	}
}
