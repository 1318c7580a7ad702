/*
 * Reports a call on a collection while a foreach statement that iterates over that same collection
 * expression encloses the call, when the called method's name contains Remove, Delete, Insert or
 * Add. The search walks up from the call through its parents and stops at the declaring method.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{

	public class MCE : AuditRule
	{
		public MCE()
			: base(2)
		{
		}

		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod contextMethod = expr.getDeclaringMethod();
			AptExpression target = expr.getTarget();
			if ((System.Object) contextMethod != null && (System.Object) target != null)
			{
				AptObject od = (AptObject) expr;
				while ((System.Object) (od = od.getParent()) != (System.Object) contextMethod)
				{
					if ((System.Object) od is AptForeachStatement)
					{
						AptExpression expr2 = ((AptForeachStatement) od).getEnumerableCollection();
						// target.Equals compares the call's target expression with the collection
						// expression of the foreach.
						if (target.Equals(expr2))
						{
							AptMethod calledMethod = expr.getMethod();
							if ((System.Object) calledMethod != null)
							{
								System.String name = calledMethod.getName();
								// The test finds the text anywhere in the name and is
								// case-sensitive, so "AddRange" also matches.
								if (name.IndexOf("Remove") >= 0 || name.IndexOf("Delete") >= 0 || name.IndexOf("Insert") >= 0 || name.IndexOf("Add") >= 0)
								{
									message(expr, "AuditMCE.1", new System.Object[]{calledMethod});
								}
							}
						}
						// The loop ends at the nearest enclosing foreach whether or not it
						// matched, so outer foreach statements are never compared.
						break;
					}
				}
			}
		}
	}
}
