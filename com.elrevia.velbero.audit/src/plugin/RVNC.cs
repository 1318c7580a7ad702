/*
 * Collects, for every non-void method, the places where a call to it is used as a bare statement,
 * then reports each such method with one child message per place. During the expression visit,
 * visitMethodCallExpression keeps a MethodReferences list as the method's audit data, keyed by the
 * MethodReferences class. analyzeMethod reads that same data afterwards, so all calls must be
 * visited before analysis runs.
 */
using System;





using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{

	public class RVNC : AuditRuleImpl
	{
		/// <summary>
		/// Singly linked list of call positions; add pushes each new position at the head, so the
		/// positions come back newest first.
		/// </summary>
		public class MethodReferences : AptAuditData
		{
			public class ReturnValueIgnored
			{
				public ReturnValueIgnored next;
				public AptPosition pos;
			}

			public ReturnValueIgnored list;

			public virtual void  add(AptPosition pos)
			{
				ReturnValueIgnored ign = new ReturnValueIgnored();
				ign.pos = pos;
				ign.next = list;
				this.list = ign;
			}
		}

		public RVNC():base(EXPRESSION_GRP | DECLARATION_GRP)
		{
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod m = expr.getMethod();

			// A call's value is discarded only when its parent is an expression statement; for
			// example, x = f(); has an assignment as its parent and is skipped.
			if ((m != null) && (m.getReturnType().getKind() != AptObject.VOID_TYPE) && (expr.getParent() is AptExpressionStatement))
			{
                java.lang.Class key = java.lang.Class.FromType(typeof(MethodReferences));
                MethodReferences data = (MethodReferences)m.getAuditData(key);
				if (data == null)
				{
					data = new MethodReferences();
					m.setAuditData(data);
				}
				data.add(expr.getPosition());

				// The same position is also recorded on the referenced template when that template
				// is a method, so both are reported.
				AptTemplate referencedMethod = m.getReferencedTemplate();
				if (referencedMethod is AptMethod)
				{
					data = (MethodReferences) referencedMethod.getAuditData(java.lang.Class.FromType(typeof(MethodReferences)));
					if (data == null)
					{
						data = new MethodReferences();
						referencedMethod.setAuditData(data);
					}
					data.add(expr.getPosition());
				}
			}
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			MethodReferences refs = (MethodReferences) method.getAuditData(java.lang.Class.FromType(typeof(MethodReferences)));
			
			if (refs != null)
			{
				IAuditMessage msg = message(method, "AuditRVNC.1", new System.Object[]{method});
				
				if (msg != null)
				{
					for (MethodReferences.ReturnValueIgnored ign = refs.list; ign != null; ign = ign.next)
						message(msg, ign.pos, "AuditRVNC.2", (object[]) null);
				}
			}
		}
	}

}
