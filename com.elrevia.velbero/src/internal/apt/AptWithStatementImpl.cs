/*
 * Models a with statement built from a list of expressions and one body, always created with kind
 * 29. Children are walked in order: every expression, then the body.
 */
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptWithStatement;")]
	public class AptWithStatementImpl : AptStatementImpl, AptWithStatement
	{
		private AptExpression[] expr;
		private AptStatement body;
		public virtual AptExpression[] getExpressions()
		{
			return this.expr;
		}
		public virtual AptStatement getBody()
		{
			return this.body;
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitWithStatement(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// A null expression array is skipped, but the body is still passed to visitStatement
			// even when it is null.
			if (this.expr != null && this.expr.Length > 0)
			{
				for (int i = 0; i < this.expr.Length; i++)
				{
					visitor.visitExpression(this.expr[i]);
				}
			}
			visitor.visitStatement(this.body);
		}
		public AptWithStatementImpl(AptSourceAccessor sourceAccessor, object ast, AptExpression[] expr, AptStatement body) : base(sourceAccessor, 29, ast)
		{
			this.expr = expr;
			this.body = body;
		}
	}
}
