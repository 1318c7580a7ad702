/*
 * Reports a top-level class whose file ends in .java but whose base name, without directory or
 * extension, differs from the class name. For example, class Bar in src/Foo.java is reported.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class CNSMFN : AuditRule {

		public CNSMFN() : base(4) {}

		public override void visitClass(AptClass type) {
			if (type.getDeclaringClass() == null) {
				AptCompilationUnit cu = type.getCompilationUnit();
				if (cu != null) {
					string fname = new java.io.File(cu.getName()).getName();
					if (fname.EndsWith(".java") && 
						!fname.Substring(0, fname.Length - 5).Equals(type.getName())) {
						message(type, "AuditCNSMFN.1", new object[] {type});
					}
				}
			}
		}
	}
}
