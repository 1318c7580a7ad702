/*
 * Represents a finally clause built with kind 16, whose only content is a compound statement body
 * that traversal visits as a statement.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptFinallyClause;")]
	public class AptFinallyClauseImpl : AptObjectWithCachedPosition, com.elrevia.velbero.apt.AptFinallyClause
	{
		private AptCompoundStatement body;
		public virtual AptCompoundStatement getBody()
		{
			return body;
		}
		public AptFinallyClauseImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptCompoundStatement body) : base(sourceAccessor, 16, ast)
		{
			this.body = body;
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitStatement(body);
		}
	}
}
