/*
 * Checks for loops that have an initializer by collecting the variables that initializer sets. The
 * loop is reported when no update statement refers to any of them, or, with check-condition on,
 * when the condition does not refer to any. The variables come from one declaration statement, or
 * from initializers that are all assignment expressions; any other initializer form skips the
 * loop. One ExpressionVisitor, walked through each expression by an AptRecursiveVisitor, sets
 * iteratorUsed when a variable access refers to a collected declaration.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Audit rule for checking for loops that don't use the value they use for
	/// testing in the increment. (Either missing increment or missing test).
	/// 
	/// </summary>
	public class SFS:AuditRuleImpl
	{
		private bool checkCondition;
		
		public SFS():base(STATEMENT_GRP | EXPRESSION_GRP)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// check-condition defaults to false, so by default only the update statements are
			// examined.
			checkCondition = registry.getBooleanValue("check-condition", false);
		}
		
		public override void  visitLoopStatement(AptLoopStatement forStmt)
		{
			if (((AptObject) forStmt).getKind() != AptObject.FOR_STATEMENT)
				return ;
			
			AptExpression cond = forStmt.getCondition();
			AptStatement[] initializers = forStmt.getInitializers();
			AptStatement[] updateStmts = forStmt.getUpdateStatements();
			AptDeclaration[] iterators = null;
			
			// Normal for-loop, only one declaration statement allowed
			// or an expression statement involving assignment.
			if (initializers.Length == 0 || (updateStmts.Length == 0 && cond == null))
				return ;
			
			// Normal for-loop, declaration
			if (initializers.Length == 1)
			{
				AptStatement init = initializers[0];
				if (init is AptDeclarationStatement)
				{
					iterators = ((AptDeclarationStatement) init).getDeclarations();
				}
			}
			
			// Unusual for-loop type, all statements must be an expression
			// of blank variable =
			if (iterators == null)
			{
				// A single assignment initializer such as i = 0 also lands here, because it is not
				// a declaration statement.
				iterators = new AptDeclaration[initializers.Length];
				for (int i = 0; i < initializers.Length; i++)
				{
					if (initializers[i] is AptExpressionStatement)
					{
						AptExpression init = ((AptExpressionStatement) initializers[i]).getExpression();
						if (init is AptAssignmentExpression)
						{
							AptExpression left = ((AptBinaryExpression) (AptAssignmentExpression) init).getLeftOperand();
							iterators[i] = left.getReferencedDeclaration();
							continue;
						}
					}
					return ;
				}
			}
			
			// Build a visitor that checks if the iterator is used.
            ExpressionVisitor vis = new ExpressionVisitor(iterators);
			
			// Analyze CONDITION
			if (checkCondition && cond != null)
			{
				((AptObject) cond).visit(new AptRecursiveVisitor(vis));
				
				if (!vis.iteratorUsed)
				{
					message(forStmt, "AuditSFS.1", (object[]) null);
					return ;
				}
				// The flag is reset so that a match found in the condition cannot satisfy the
				// update check.
				vis.iteratorUsed = false;
			}
			
			// No need to do nothing if no update statements found.
			if (updateStmts.Length != 0)
			{
				// Analyze update statements
				for (int i = 0; i < updateStmts.Length; i++)
				{
					// Update statements that are not expression statements are ignored; for (int i
					// = 0; i < n; j++) reaches AuditSFS.2 because j++ refers only to j.
					if (updateStmts[i] is AptExpressionStatement)
					{
						AptExpression expr = ((AptExpressionStatement) updateStmts[i]).getExpression();
						((AptObject) expr).visit(new AptRecursiveVisitor(vis));
						if (vis.iteratorUsed == true)
							return ;
					}
				}
				// It got through the update statements without finding the iterator used
				message(forStmt, "AuditSFS.2", (object[]) null);
			}
		}

		private class ExpressionVisitor : AptVisitor
		{
			public bool iteratorUsed;
			private AptDeclaration[] iterators;

			public override void  visitVariableAccessExpression(AptVariableAccessExpression access)
			{
				AptDeclaration decl = ((AptAccessExpression) access).getReferencedDeclaration();
				for (int k = 0; k < iterators.Length; k++)
				{
					if (iterators[k] == decl)
					{
						iteratorUsed = true;
						break;
					}
				}
			}

			public ExpressionVisitor(AptDeclaration[] iterators)
			{
				iteratorUsed = false;
				this.iterators = iterators;
			}
		}
	}
}
