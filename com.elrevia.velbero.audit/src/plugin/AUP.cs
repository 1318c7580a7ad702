/*
 * Reports uses of types whose qualified name begins with java.awt.peer, both for a class that has
 * any such ancestor and for a variable whose declared type is one.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class AUP : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public AUP() : base(5) {
		}

		public override void visitClass(AptClass cls) {
			// A class gets only one message even when several ancestors match, because the loop
			// returns on the first hit.
			AptClass[] ancestors = cls.getAncestors();

			for (int i=0; i<ancestors.Length; i++)
				if (fromJavaAwtPeer(ancestors[i])) {
					message(cls, "AuditAUP.1", new Object[]{cls});
					return;
				}
		}

		public override void visitVariable(AptVariable var) {
  			AptClass type = var.getType().getReferencedClass();
			if (type != null && fromJavaAwtPeer(type))
				message(var, "AuditAUP.1", new Object[]{var});
		}

 		/// <summary>
 		/// This is a prefix match, so nested packages match as well.
 		/// </summary>
 		private bool fromJavaAwtPeer(AptClass type) {
  			return type.getQualifiedName().StartsWith("java.awt.peer");
		}
	}
} /* com.elrevia.velbero.audit.plugin */
