/*
 * Flags wait/notify and Monitor Wait/Pulse calls made without holding the matching lock.
 * visitMethodCallExpression checks lexically that an enclosing synchronized statement locks the
 * call's target. analyzeMethod uses the callee lists that LockAnalyzer attached to method
 * descriptors to report calls made with no lock held, or reached under different locks.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.sync
{
	public class IMU:AuditRuleImpl
	{
		public IMU():base(8198)
		{
		}

		private static bool isMonitorMethod(AptMethod m)
		{
			if (m == null)
			{
				return false;
			}
			String name = m.getName();
			AptClass cls = m.getDeclaringClass();
			if (cls == null)
			{
				return false;
			}
			String clsName = cls.getQualifiedName();
			// Methods of language 1 are matched on java.lang.Object, and all others on
			// System.Threading.Monitor.
			return (m.getLanguage() == 1
				? (clsName.Equals("java.lang.Object") && ("wait".Equals(name) || "notify".Equals(name) || "notifyAll".Equals(name)))
				: (clsName.Equals("System.Threading.Monitor") && ("Wait".Equals(name) || "Pulse".Equals(name) || "PulseAll".Equals(name))));
		}

		// Loop through all monitor access method calls
		public override void  visitMethodCallExpression(AptMethodCallExpression call)
		{
			AptMethod method = call.getMethod();
			if (isMonitorMethod(method))
			{
				AptObject target = null;
				if (call.getLanguage() == 1)
				{
					target = call.getTarget();
				}
				else
				{
					// Only the single-argument Monitor form is checked; with any other argument
					// count the target stays null and nothing is reported.
					AptExpression[] args = call.getArguments();
					if (args.Length == 1)
					{
						target = args[0];
					}
				}
				if (target != null)
				{
					if (target.getKind() == AptObject.IMPLICIT_CAST_EXPRESSION)
					{
						target = ((AptUnaryExpression) target).getOperand();
					}
					if (target.getKind() != AptObject.THIS_EXPRESSION)
					{
						// ignore static synchronized methods
						AptObject parent = call;
						AptSynchronizedStatement syncStmt;
						// Walks every enclosing node up to the root, so any outer synchronized
						// statement on an equal expression suppresses the message, not just the
						// innermost one.
						while ((parent = parent.getParent()) != null)
						{
							if (parent is AptSynchronizedStatement)
							{
								syncStmt = (AptSynchronizedStatement) parent;
								if (syncStmt.getExpression().Equals(target))
								{
									return ;
								}
							}
						}
						message(call, "AuditIMU.3", new object[] { method.getQualifiedName() });
					}
				}
			}
		}

		public override void  analyzeMethod(AptMethod method)
		{
			MethodDesc desc = (MethodDesc) method.getAuditData(java.lang.Class.FromType(typeof(MethodDesc)));
			if (desc != null)
			{
				CalleeDesc calleeDesc = desc.callees;
				while (calleeDesc != null)
				{
					if (isMonitorMethod(calleeDesc.method.method))
					{
						// Counts the locks held at this call. With exactly one, the monitor
						// method's other call contexts are checked: for example, holding [A] here
						// but [B] elsewhere counts as 2 and reports AuditIMU.1.
						int accessingLockNum = calleeDesc.monitors.Length;
						if (accessingLockNum == 1)
						{
							CallContext ctx = calleeDesc.method.proceededStates;
							while (ctx != null)
							{
								if (ctx.monitors.Length > 1)
								{
									accessingLockNum = 2;
									break;
								}
								if (ctx.monitors.Length == 1 && ctx.monitors[0] != calleeDesc.monitors[0])
								{
									accessingLockNum = 2;
									break;
								}
								ctx = ctx.next;
							}
						}
						if (accessingLockNum > 1)
						{
							message(calleeDesc.callExpr, "AuditIMU.1", new object[] { method.getQualifiedName() });
						}
						else if (accessingLockNum == 0)
						{
							message(calleeDesc.callExpr, "AuditIMU.2", new object[] { method.getQualifiedName() });
						}
					}
					calleeDesc = calleeDesc.next;
				}
			}
		}
	}
}
