/*
 * Reports calls to java.lang.System.getenv and java.lang.Runtime.exec. A call is matched by the
 * exact qualified name of its resolved method, and each of the two gets its own message.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class NPC : AuditRule
	{
		public NPC() : base(2)
		{
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr)
		{
			AptMethod method = expr.getMethod();
			// A call whose method does not resolve returns null here and is skipped.
			if (method != null)
			{
				if (this.isEnvAccess(method))
					this.message(expr, "AuditNPC.1", null);
				if (this.isProcessCreation(method))
					this.message(expr, "AuditNPC.2", null);
			}
		}

		private bool isEnvAccess(AptMethod method)
		{
			return "java.lang.System.getenv".Equals(method.getQualifiedName());
		}

		private bool isProcessCreation(AptMethod method)
		{
			return "java.lang.Runtime.exec".Equals(method.getQualifiedName());
		}
	}
}
