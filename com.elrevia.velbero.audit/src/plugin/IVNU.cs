/*
 * Reports for-loops whose own index variables never appear in the body while the body does use an
 * index variable of some enclosing loop. One example is an inner loop that declares j but whose
 * body reads i. visitLoopStatement walks up the parents of each for-loop. indexVariableIsUsedIn
 * gathers every variable accessed in the body through ReferenceCollector, then matches them
 * against the loop's initializers.
 */
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Check for a loop with an unused variable.
	/// Maybe you are using another incorrectly, 
	/// or you are declaring the same variable in an inner scope.
	/// </summary>
	public class IVNU : AuditRuleImpl
	{
		public IVNU() : base(1)
		{
		}

		public override void visitLoopStatement(AptLoopStatement stmt)
		{
			// Only analyze for loops.
			if (stmt.getKind() != AptObject.FOR_STATEMENT)
			{
				return;
			}
			AptStatement body = stmt.getBody();
			// A loop is reported only when some enclosing loop's index variable is used. A loop
			// with no enclosing loop is never reported.
			if (body != null && !indexVariableIsUsedIn(body, stmt))
			{
				AptObject parent = stmt.getParent();
				// All ancestors are searched, not just the direct parent, so loops nested at any
				// depth count. The search stops at the first match.
				while (parent != null)
				{
					if (parent is AptLoopStatement && indexVariableIsUsedIn(body, (AptLoopStatement) parent))
					{
						message(stmt, "AuditIVNU.1", null);
						break;
					}
					else
					{
						parent = parent.getParent();
					}
				}
			}
		}

		/// <summary>
		/// Collect all the variables used in the body.
		/// Then check all explicit initializers
		/// to see if any variables in the body are being used.
		///
		/// We define used as variables that appear on the the LHS or RHS
		/// of assingments or inside of expressions.
		/// 
		/// @param body The body of a loop.
		/// @param stmt The loop statement.
		/// @returns True if the index variable used in the loop is being used in the loop body.
		/// </summary>
		private bool indexVariableIsUsedIn(AptStatement body, AptLoopStatement stmt)
		{
			var collector = new ReferenceCollector();
			AptVisitor visitor = new AptRecursiveVisitor(collector);
			// The body is walked again on every call, so checking n enclosing loops visits it up
			// to n+1 times.
			body.visit(visitor);
			AptStatement[] @decls = stmt.getInitializers();
			for (int i = 0; i < @decls.Length; i++)
			{
				// Initializers of the form i = 0 contribute the variable on the left-hand side.
				// Declarations such as int i = 0, j = 0 contribute each declared variable. Any
				// other initializer form is ignored.
				if (@decls[i] is AptExpressionStatement && ((AptExpressionStatement) @decls[i]).getExpression() is AptAssignmentExpression)
				{
					AptExpression lhs = ((AptAssignmentExpression) ((AptExpressionStatement) @decls[i]).getExpression()).getLeftOperand();
					AptVariable term = lhs.getReferencedVariable();
					if (term != null && collector.variables.contains(term))
					{
						return true;
					}
				}
				else if (@decls[i] is AptDeclarationStatement)
				{
					AptDeclaration[] declarations = ((AptDeclarationStatement) @decls[i]).getDeclarations();
					for (int j = 0; j < declarations.Length; j++)
					{
						if (declarations[j] is AptVariable && collector.variables.contains((AptVariable) declarations[j]))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Records each distinct variable reached through an access expression. Because it is a
		/// set, repeats collapse.
		/// </summary>
		private sealed class ReferenceCollector : AptVisitor
		{
			public ReferenceCollector()
			{
				this.variables = new HashSet();
			}

			public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
			{
				AptVariable var = expr.getReferencedVariable();
				if (var != null)
				{
					variables.add(var);
				}
			}

			public Set variables;
		}
	}
}
