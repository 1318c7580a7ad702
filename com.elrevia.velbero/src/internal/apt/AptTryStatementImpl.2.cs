namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptTryStatement;")]
	public class AptTryStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptTryStatement
	{
		private com.elrevia.velbero.apt.AptCompoundStatement body;
		private com.elrevia.velbero.apt.AptFinallyClause finallyClause;
		private com.elrevia.velbero.apt.AptCatchClause[] catches;

		/// <summary> Returns the body of this statement.</summary>
		/// <returns> the body of this statement.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptCompoundStatement getBody()
		{
			return ((com.elrevia.velbero.apt.AptCompoundStatement)body);
		}
		
		/// <summary> Returns array of catch clauses.</summary>
		/// <returns> array of catch clauses, or <tt>null</tt> if this
		/// try statement has no catch clauses.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptCatchClause[] getCatchClauses()
		{
			return ((com.elrevia.velbero.apt.AptCatchClause[])catches);
		}
		
		/// <summary> Returns the finally clause.
		/// 
		/// </summary>
		/// <returns> the finally clause, or <tt>null</tt> if no "finally" clause was
		/// declared.
		/// </returns>
		virtual public com.elrevia.velbero.apt.AptFinallyClause getFinallyClause()
		{
			return ((com.elrevia.velbero.apt.AptFinallyClause)finallyClause);
		}
		
		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitTryStatement(this);
		}
		
		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Children are visited in source order: body, then catch clauses, then finally, each
			// passed on even if null.
			visitor.visitStatement(body);
			visitor.visit(catches);
			visitor.visit(finallyClause);
		}
		
		/// <summary>
		/// Kind code 4 marks a try statement; handlers and finallyClause may be null when absent.
		/// </summary>
		public AptTryStatementImpl(object ast, com.elrevia.velbero.apt.AptCompoundStatement body, com.elrevia.velbero.apt.AptCatchClause[] handlers, com.elrevia.velbero.apt.AptFinallyClause finallyClause) : base(4, ast)
		{
			
			this.body = body;
			this.catches = handlers;
			this.finallyClause = finallyClause;
		}
	}
}
