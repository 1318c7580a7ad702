/*
 * Reports every call that resolves to java.lang.Thread.sleep. Only the qualified name is compared,
 * so all overloads match, and calls that do not resolve to a method are skipped.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class AUS : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public AUS() : base(2) {
		}

		public override void visitMethodCallExpression(AptMethodCallExpression expr) {
			AptMethod method = expr.getMethod();
			if (method != null) {
				String methodName = method.getQualifiedName();

				if  ("java.lang.Thread.sleep".Equals(methodName))
					message(expr, "AuditAUS.1", null);
			}
		}
	}
} /* com.elrevia.velbero.audit.plugin */
