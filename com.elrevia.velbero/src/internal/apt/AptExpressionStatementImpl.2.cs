/*
 * Wraps one expression used as a statement under kind 19; visiting dispatches to
 * visitExpressionStatement, and visitChildren hands the wrapped expression to visitExpression as
 * the only child.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptExpressionStatement;")]
	public class AptExpressionStatementImpl : AptStatementImpl, AptExpressionStatement
	{
		private AptExpression expression;

		public virtual AptExpression getExpression()
		{
			return expression;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitExpressionStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(expression);
		}

		public AptExpressionStatementImpl(object ast, AptExpression expr)
			:base(19, ast)
		{
			expression = expr;
		}
	}
}
