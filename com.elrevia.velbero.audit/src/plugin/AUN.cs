/*
 * Reports every method that is declared native yet also has sources, passing the method itself as
 * the message argument.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class AUN : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public AUN() : base(4) {
		}

		public override void visitMethod(AptMethod method) {
			if (method.isNative() && ((AptObject)method).hasSources())
				message(method, "AuditAUN.1", new Object[]{method});
		}
	}
} /* com.elrevia.velbero.audit.plugin */
