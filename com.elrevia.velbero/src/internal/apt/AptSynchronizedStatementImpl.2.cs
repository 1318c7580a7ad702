/*
 * Represents a synchronized statement made of a lock expression and a body statement, both
 * available through getters and passed to visitors.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptSynchronizedStatement;")]
	public class AptSynchronizedStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptSynchronizedStatement
	{
		private com.elrevia.velbero.apt.AptExpression expression;
		private com.elrevia.velbero.apt.AptStatement body;

		virtual public com.elrevia.velbero.apt.AptExpression getExpression()
		{
			return ((com.elrevia.velbero.apt.AptExpression)expression);
		}
		virtual public com.elrevia.velbero.apt.AptStatement getBody()
		{
			return ((com.elrevia.velbero.apt.AptStatement)body);
		}

		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitSynchronizedStatement(this);
		}

		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// The lock expression is passed on before the body statement, so a visitor that
			// records order sees them in that sequence.
			visitor.visitExpression(expression);
			visitor.visitStatement(body);
		}

		public AptSynchronizedStatementImpl(object ast, com.elrevia.velbero.apt.AptExpression expr, com.elrevia.velbero.apt.AptStatement body) : base(5, ast)
		{
			
			// Both parts are stored exactly as given, and neither is checked for null.
			this.expression = expr;
			this.body = body;
		}
	}
}
