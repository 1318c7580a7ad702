/*
 * Reports synchronized methods that no unsynchronized code calls. visitMethodCallExpression marks
 * a called synchronized method with a NonSynchronizedCall entry when the caller is not
 * synchronized and the call is not inside the body of a synchronized statement. analyzeMethod then
 * reports synchronized methods that have complete info and carry no mark. For each such method it
 * attaches an automatic fix that removes the modifier.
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
	public class SANN : AuditRule
	{
		public SANN() : base(6)
		{
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod method = expr.getMethod();
			if (method != null)
			{
				if (method.isSynchronized())
				{
					if (!expr.getDeclaringMethod().isSynchronized())
					{
						AptObject node = expr;
						AptObject parent = node;
						// Walks upward keeping node as the child on the path. A call therefore
						// counts as guarded only when it lies in the synchronized statement's
						// body, not elsewhere in that statement.
						while ((parent = parent.getParent()) != null)
						{
							if (parent is AptSynchronizedStatement)
							{
								if (((AptSynchronizedStatement)parent).getBody() == node)
								{
									return;
								}
							}
							node = parent;
						}
						SANN.NonSynchronizedCall nsc = (SANN.NonSynchronizedCall)method.getAuditData(class_(typeof(SANN.NonSynchronizedCall)));
						if (nsc == null)
						{
							method.setAuditData(new SANN.NonSynchronizedCall());
						}
					}
				}
			}
		}

		public override void analyzeMethod(AptMethod method)
		{
			if (method.isSynchronized())
			{
				if (Util.hasCompleteInfo(method))
				{
					if (method.getAuditData(class_(typeof(SANN.NonSynchronizedCall))) == null)
					{
						IAuditMessage msg = message(method, "AuditSANN.1", new object[]
						{
							method
						});
						if (msg != null)
						{
							ESAutoFix autoFix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
							AptModifier[] modifiers = method.getModifiersList();
							for (int i = 0; i < modifiers.Length; i++)
							{
								// Only the first modifier with flag 64 set is removed.
								if ((modifiers[i].getModifier() & 64) != 0)
								{
									autoFix.removeWithSpace(modifiers[i].getPosition());
									break;
								}
							}
						}
					}
				}
			}
		}

		static java.lang.Class class_(Type t)
		{
			return java.lang.Class.FromType(t);
		}

		public class NonSynchronizedCall : AptAuditData
		{
			public NonSynchronizedCall()
			{
			}
		}
	}
}
