/*
 * Reports uses of classes whose qualified name starts with java.awt.peer: as an inherited type of
 * a class, as a variable's type, or as a method parameter's type. Each offending parameter is
 * reported on itself, while a class gets at most one message.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class AUP : AuditRule {

		public AUP() : base(5) {}

		public override void visitDeclaration(AptDeclaration decl) {
			if (decl is AptClass) {
				AptClass[] ifaces = ((AptClass)decl).getInherited();
				for (int i = 0; i < ifaces.Length; ++i) {
					if (isPeerClass(ifaces[i])) {
						message(decl, "AuditAUP.1", new object[] {decl});
						return;
					}
				}
			} else if (decl is AptVariable) {
				if (isPeerClassType((AptVariable)decl)) {
					message(decl, "AuditAUP.1", new object[] {decl});
				}
			} else if (decl is AptMethod) {
				AptVariable[] param = ((AptMethod)decl).getParameters();
				for (int i = 0; i < param.Length; ++i) {
					if (isPeerClassType(param[i])) {
						message(param[i], "AuditAUP.1", new object[] {param[i]});
					}
				}
			}
		}

		private bool isPeerClassType(AptVariable decl) {
			// A type that resolves to no class gives null and is never treated as a peer type.
			AptClass clazz = decl.getType().getReferencedClass();
			if (clazz != null && isPeerClass(clazz)) {
				return true;
			}
			return false;
		}

		private bool isPeerClass(AptClass clazz) {
			return clazz.getQualifiedName().StartsWith("java.awt.peer");
		}
	}
}
