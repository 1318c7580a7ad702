/*
 * Reports loops of kind 10 whose own initializers touch no variable used in the body while an
 * enclosing loop's initializers do. visitLoopStatement walks up the parent chain and calls
 * isVariableModified for each loop it finds. That method collects the references of variables
 * assigned or declared in the initializers, and contains decides whether each reference lies under
 * the inner body.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class IVNU : AuditRule
	{
		public IVNU()
			: base(1)
		{
		}
		
		public override void  visitLoopStatement(AptLoopStatement stmt)
		{
			if (stmt.getKind() != 10)
				return ;
			
			AptStatement block = stmt.getBody();
			
			// The enclosing loops are searched only when the loop's own initializers use no body
			// variable; otherwise nothing is reported.
			if (!isVariableModified(block, stmt))
			{
				AptObject cur = stmt.getParent();
				while (cur != null)
				{
					if (cur is AptLoopStatement && isVariableModified(block, (AptLoopStatement) cur))
					{
						message(stmt, "AuditIVNU.1");
						// Only one message is given per loop, even if several enclosing loops
						// match.
						return ;
					}
					cur = cur.getParent();
				}
			}
		}
		
		// Returns true if the loop contains in its initializers a modification of
		// a variable that is used inside the loop
		bool isVariableModified(AptStatement block, AptLoopStatement loop)
		{
			AptStatement[] inits = loop.getInitializers();
			
			// Get all the variables modified in this loop
			for (int i = 0; i < inits.Length; i++)
			{
				// Only plain assignment expressions and declaration statements are examined; other
				// initializer statements are skipped.
				if (inits[i] is AptExpressionStatement && ((AptExpressionStatement) inits[i]).getExpression() is AptAssignmentExpression)
				{
					AptExpression ae = ((AptAssignmentExpression) ((AptExpressionStatement) inits[i]).getExpression()).getLeftOperand();
					AptVariable v = ae.getReferencedVariable();
					if (v != null)
					{
						AptVariableAccessExpression[] usages = v.getReferences();
						for (int j = 0; j < usages.Length; j++)
						{
							if (contains(block, usages[j]))
								return true;
						}
					}
				}
				else if (inits[i] is AptDeclarationStatement)
				{
					AptDeclaration[] decls = ((AptDeclarationStatement) inits[i]).getDeclarations();
					for (int d = 0; d < decls.Length; d++)
					{
						if (decls[d] is AptVariable)
						{
							AptVariableAccessExpression[] usages = ((AptVariable) decls[d]).getReferences();
							for (int j = 0; j < usages.Length; j++)
							{
								if (contains(block, usages[j]))
									return true;
							}
						}
					}
				}
			}
			
			return false;
		}
		
		// Returns true if the expr is used inside the loop
		bool contains(AptStatement loop, AptExpression expr)
		{
			// The walk starts at the expression's parent and climbs toward the root, so it
			// succeeds only when the block is one of the expression's ancestors.
			AptObject cur = expr.getParent();
			while (cur != null)
			{
				if (cur == loop)
					return true;
				cur = cur.getParent();
			}
			
			return false;
		}
	}
}
