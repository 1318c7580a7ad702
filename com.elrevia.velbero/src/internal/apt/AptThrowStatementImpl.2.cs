/*
 * Represents a throw statement that holds the expression whose value is thrown and sends visitors
 * to the throw-specific callback.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptThrowStatement;")]
	public class AptThrowStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptThrowStatement
	{
		private com.elrevia.velbero.apt.AptExpression expression;

		/// <summary> Returns the expression to evaluate.</summary>
		/// <returns> the expression to evaluate.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptExpression getExpression()
		{
			return ((com.elrevia.velbero.apt.AptExpression)expression);
		}

		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitThrowStatement(this);
		}

		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Only the thrown expression is passed on as a child; inherited statement parts such
			// as labels are not visited here.
			visitor.visitExpression(expression);
		}

		public AptThrowStatementImpl(object ast, com.elrevia.velbero.apt.AptExpression expr) : base(8, ast)
		{
			
			this.expression = expr;
		}
	}
}
