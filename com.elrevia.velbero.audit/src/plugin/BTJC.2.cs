/*
 * Builds a set of tag names from the tag-list parameter. For each declaration that has a comment,
 * it hands that comment to doc.
 */
using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class BTJC : AuditRule {
		private java.util.HashSet tags;

		public BTJC() : base(4) {}

		public override void setParameters(IParameterRegistry registry) {
			// The set is replaced on every setParameters call, and only ids beginning with "@" are
			// kept. A missing list leaves the set empty.
			tags = new java.util.HashSet();
			IListParameter taglist = (IListParameter) registry.getParameter("tag-list", 5);
			if (taglist != null) {
				IParameter[] param = taglist.getParameters();
				for (int i = 0; i < param.Length; ++i) {
					if (param[i].getId().StartsWith("@")) {
						tags.add(param[i].getId());
					}
				}
			}
		}

		public override void visitDeclaration(AptDeclaration decl) {
			AptComment cmt = decl.getComment(true);
			if (cmt != null) {
				doc(cmt);
			}
		}

		private void doc(AptComment cmt) {
		}
	}
}
