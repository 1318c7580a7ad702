/*
 * Reports methods whose return value is discarded at call sites. The visit pass tags each called
 * method with a MethodReferences list of positions where the call stands alone as an expression
 * statement. analyzeMethod later turns that list into one message per method, with a child entry
 * per site. Visiting must therefore finish before analysis.
 */
using System;
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using java.io;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class RVNC : AuditRule
	{
		public RVNC() : base(6)
		{
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod method = expr.getMethod();
			if (method != null)
			{
				// Calls to methods whose return type has the kind excluded here are ignored, and
				// only a call whose parent is an expression statement is recorded.
				if (method.getReturnType().getKind() != ((int)'m'))
				{
					if (expr.getParent() is AptExpressionStatement)
					{
						RVNC.MethodReferences rdata = (RVNC.MethodReferences)method.getAuditData(class_(typeof(RVNC.MethodReferences)));
						if (rdata == null)
						{
							rdata = new RVNC.MethodReferences();
							method.setAuditData(rdata);
						}
						rdata.add(expr.getPosition());
					}
				}
			}
		}

		public override void analyzeMethod(AptMethod method)
		{
			RVNC.MethodReferences rdata = (RVNC.MethodReferences)method.getAuditData(class_(typeof(RVNC.MethodReferences)));
			if (rdata != null)
			{
				IAuditMessage msg = message(method, "AuditRVNC.1", new object[]
				{
					method
				});
				if (msg != null)
				{
					RVNC.MethodReferences.ReturnValueIgnored rv = rdata.list;
					while (rv != null)
					{
						message(msg, rv.pos, "AuditRVNC.2", null);
						rv = rv.next;
					}
				}
			}
		}

		/// <summary>
		/// Converts a CLR type to the class object used as the key for audit data lookups.
		/// </summary>
		static java.lang.Class class_(Type t)
		{
			return java.lang.Class.FromType(t);
		}

		public class MethodReferences : AptAuditData
		{
			public RVNC.MethodReferences.ReturnValueIgnored list;

			public class ReturnValueIgnored
			{
				public RVNC.MethodReferences.ReturnValueIgnored next;

				public AptPosition pos;

				public ReturnValueIgnored()
				{
				}
			}

			/// <summary>
			/// Prepends, so call sites are reported in reverse order of visiting.
			/// </summary>
			public override void add(AptPosition pos)
			{
				RVNC.MethodReferences.ReturnValueIgnored rv = new RVNC.MethodReferences.ReturnValueIgnored();
				rv.pos = pos;
				rv.next = list;
				list = rv;
			}

			public MethodReferences()
			{
			}
		}
	}
}
