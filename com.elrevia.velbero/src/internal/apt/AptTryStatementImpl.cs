/*
 * A try statement node of kind 4 that holds the guarded compound body, its catch clauses and a
 * finally clause.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptTryStatement;")]
	public class AptTryStatementImpl:com.elrevia.velbero.@internal.apt.AptStatementImpl, com.elrevia.velbero.apt.AptTryStatement
	{
		private com.elrevia.velbero.apt.AptCompoundStatement body;
		private com.elrevia.velbero.apt.AptFinallyClause finallyClause;
		private com.elrevia.velbero.apt.AptCatchClause[] handlers;

		public virtual com.elrevia.velbero.apt.AptCompoundStatement getBody()
		{
			return body;
		}

		public virtual com.elrevia.velbero.apt.AptCatchClause[] getCatchClauses()
		{
			return handlers;
		}

		public virtual com.elrevia.velbero.apt.AptFinallyClause getFinallyClause()
		{
			return finallyClause;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitTryStatement(this);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Children are visited in source order: the body, then every catch clause, then the
			// finally clause, which is handed to the visitor even when none was given.
			visitor.visitStatement(body);
			visitor.visit(handlers);
			visitor.visit(finallyClause);
		}

		public AptTryStatementImpl(AptSourceAccessor sourceAccessor, Object ast, com.elrevia.velbero.apt.AptCompoundStatement body, com.elrevia.velbero.apt.AptCatchClause[] handlers, com.elrevia.velbero.apt.AptFinallyClause finallyClause):base(sourceAccessor, 4, ast)
		{
			// The arrays and clauses are stored as passed, not copied, so the getters return the
			// caller's own objects.
			this.body = body;
			this.handlers = handlers;
			this.finallyClause = finallyClause;
		}
	}
}
