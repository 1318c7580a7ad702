/*
 * Holds the compound statement of a finally clause as a kind 16 node; that body is the only child
 * passed to visitors, through visitStatement.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptFinallyClause;")]
	public class AptFinallyClauseImpl : AptObjectImpl, AptFinallyClause
	{
		private AptCompoundStatement body;

		public virtual AptCompoundStatement getBody()
		{
			return body;
		}

		public AptFinallyClauseImpl(object ast, AptCompoundStatement body)
			:base(16, ast)
		{
			this.body = body;
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitStatement(body);
		}
	}
}
