/*
 * Reports empty blocks, empty statements and switch statements with no case groups. Empty blocks
 * and empty statements go through processStmt. That method applies the catch-clauses, loop-bodies
 * and method-bodies parameters, all true by default, plus fixed exceptions for method bodies and
 * labeled statements. An empty switch is reported directly, without those filters.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Rule for verifying empty statement
	/// 
	/// </summary>
	public class SEB:AuditRuleImpl
	{
		/// <summary>
		/// Set in setParameters; false suppresses reports in the matching context.
		/// </summary>
		private bool catchClauses;
		private bool loopBodies;
		private bool methodBodies;
		
		public SEB():base(STATEMENT_GRP)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			catchClauses = registry.getBooleanValue("catch-clauses", true);
			loopBodies = registry.getBooleanValue("loop-bodies", true);
			methodBodies = registry.getBooleanValue("method-bodies", true);
		}
		
		public override void  visitCompoundStatement(AptCompoundStatement stmt)
		{
			if (stmt.getStatements().Length == 0)
				processStmt(stmt, true);
		}
		
		public override void  visitEmptyStatement(AptEmptyStatement stmt)
		{
			processStmt(stmt, false);
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt)
		{
            if (stmt.getBody().Length == 0)
				message(stmt, "AuditSEB.1", (object[]) null);
		}
		
		private void  processStmt(AptStatement stmt, bool isBlock)
		{
			// Check if we want source-code in a loop body flagged
			if (loopBodies == false && ((AptObject) stmt).getParent() is AptLoopStatement)
				return ;
			
			// Check if we want to consider catch-clauses
            if (catchClauses == false && ((AptObject)stmt).getParent().getKind() == AptObject.CATCH_CLAUSE)
            {
                return;
            }

			// method-body checks
			if (((AptObject) stmt).getParent() is AptMethod)
			{
				// Only empty block bodies are flagged, and only when method bodies are checked.
				if (!isBlock || !methodBodies)
					return ;
				AptMethod method = (AptMethod) ((AptObject) stmt).getParent();
				
				// Empty bodies of virtual methods, of constructors that chain to another
				// constructor, and of parameterless constructors stay unreported.
				if (method.isVirtual())
					return ;

				if (method.isConstructor() == true)
				{
					// If this method invokes another constructor, it can be ignored since
					// all the information is then deferred there.
					if (method.getConstructorInvocation() != null)
						return ;
					
					// Skip parameterless constructors
					AptVariable[] args = method.getParameters();
					if (args.Length == 0)
						return ;
				}
			}
			
			// Check if there are labels associated with this statement
			if (stmt.getLabels() != null && stmt.getLabels().Length > 0)
				return ;
			
			message(stmt, "AuditSEB.1", (object[]) null);
		}
	}
}
