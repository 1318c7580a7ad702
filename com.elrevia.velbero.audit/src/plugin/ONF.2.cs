/*
 * Finds methods that are called inside a finally clause and that are also called as a statement
 * placed after earlier statements in the same block that declare exceptions.
 * visitMethodCallExpression records call positions in a MethodUse stored as audit data on the
 * called method. Every MethodUse that gains a finally-clause position is linked into the ems list.
 * Afterwards analyzeModel walks that list, reports the finally call with the other call sites as
 * secondary entries, and clears the list.
 */
using System.Collections;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.elrevia.velbero.util;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class ONF:com.elrevia.velbero.audit.plugin.AuditRule
	{
		/// <summary>
		/// Head of a singly linked list through MethodUse.next; each node has insideFinally set
		/// before it is linked.
		/// </summary>
		private MethodUse ems;
		public ONF():base(6)
		{
		}
		
		/// <summary>
		/// Reports methods that are called inside a finally clause and also
		/// after statements that may throw.
		/// </summary>
		/// <param name="model">The model that was analyzed.</param>
		public override void  analyzeModel(AptModel model)
		{
			MethodUse sig = ems;
			while (sig != null)
			{
				if (sig.outsideFinally != null)
				{
					int i = ((java.util.ArrayList) sig.outsideFinally).size();
					// The body runs at most once. With an empty list nothing is reported;
					// otherwise the inner do-while attaches positions from the last index down to
					// zero, and the break leaves the loop.
					while (--i >= 0)
					{
						IAuditMessage msg = message(sig.insideFinally, "AuditONF.1", null);
						if (msg != null)
						{
							do 
							{
								message(msg, (AptPosition) ((java.util.ArrayList) sig.outsideFinally).get(i), "AuditONF.2", null);
							}
							while (--i >= 0);
						}
						break;
					}
				}
				sig = sig.next;
			}
			
			ems = null;
		}
		
		private bool isMethodUsed(AptMethodCallExpression expr)
		{
			AptObject p = expr.getParent();
			if (p is AptExpressionStatement)
			{
				AptExpressionStatement expressionStatement = (AptExpressionStatement) p;
				p = p.getParent();
				if (p is AptCompoundStatement)
				{
					AptCompoundStatement block = (AptCompoundStatement) p;
					AptStatement[] list = block.getStatements();
					// Only statements before the call's own statement are examined. Kind 4
					// statements, which are cast to try statements, are skipped when they have at
					// least one catch clause. Any other statement that has exceptions makes the
					// result true.
					for (int i = 0; list[i] != expressionStatement; i++)
					{
						AptStatement stat = list[i];
						if (stat.getKind() == 4
							&& ((AptTryStatement) stat).getCatchClauses().Length > 0)
						{
							continue;
						}
						AptClass[] exceptions = stat.getExceptions();
						if (exceptions.Length > 0)
							return true;
					}
				}
			}
			return false;
		}
		
		public class MethodUse:AptAuditData
		{
			public MethodUse next;
			public AptPosition insideFinally;
			public SafeArrayList outsideFinally;

			public MethodUse()
			{
				this.next = null;
				this.insideFinally = null;
				this.outsideFinally = null;
			}
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptObject o = expr;
			bool insideFinallyClause = false;
			bool outsideFinallyClause = false;
			// The walk stops at the first enclosing AptMethod; a finally clause found between the
			// call and that method marks the call as inside.
			while ((o = o.getParent()) != null)
			{
				if (o is AptFinallyClause)
					insideFinallyClause = true;
				
				if (o is AptMethod)
				{
					AptMethod method = expr.getMethod();
					if (method != null)
					{
						MethodUse data = (MethodUse) method.getAuditData(java.lang.Class.FromType(typeof(MethodUse)));
						if (data != null)
						{
							if (insideFinallyClause)
							{
								// Only the first finally-clause position per called method is
								// kept, so each MethodUse is linked into ems once.
								if (data.insideFinally == null)
								{
									data.insideFinally = expr.getPosition();
									data.next = ems;  // add to the singly linked list of uses.
									ems = data;
								}
							}
							else if (this.isMethodUsed(expr))
							{
								if (data.outsideFinally == null)
									data.outsideFinally = new SafeArrayList();
								((java.util.ArrayList) data.outsideFinally).add(expr.getPosition());
							}
						}
						else
						{
							if (insideFinallyClause)
							{
								data = new MethodUse();
								data.insideFinally = expr.getPosition();
								data.next = ems;  // add to the singly linked list of uses.
								ems = data;
								method.setAuditData(data);
							}
							else if (this.isMethodUsed(expr))
							{
								data = new MethodUse();
								data.outsideFinally = new SafeArrayList();
								((java.util.ArrayList) data.outsideFinally).add(expr.getPosition());
								method.setAuditData(data);
							}
						}
					}
					break;
				}
			}
		} //visitMethodCallExpression
	} //class ONF
	
} //namespace
