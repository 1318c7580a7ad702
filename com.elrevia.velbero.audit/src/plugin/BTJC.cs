/*
 * Reports documentation tags that are not in the configured tag-list parameter. setParameters must
 * run before any visit, because it is the only place validTags is created; otherwise checkComment
 * would dereference a null set.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	public class BTJC : com.elrevia.velbero.audit.impl.AuditRuleImpl {
		private java.util.HashSet validTags;

		public BTJC() : base(4) {
		}

		/// <summary>
		/// Rebuilds the set on each call and keeps only ids starting with @. A missing parameter
		/// leaves the set empty, so every tag is reported.
		/// </summary>
		public override void setParameters(IParameterRegistry registry) {
			validTags = new java.util.HashSet();
			
			IListParameter par = (IListParameter)registry.getParameter("tag-list", 5);
			if (par != null) {
				IParameter[] names = par.getParameters(false);
				for (int i=0; i<names.Length; i++)
					if (names[i].getId().StartsWith("@"))
						validTags.add(names[i].getId());
			}
		}

		public override void visitDeclaration(AptDeclaration decl) {
			AptComment tags = decl.getComment(true);

			if (tags != null)
				checkComment(tags);
		}

		private void checkComment(AptComment comment) {
			AptCommentTag[] tags = comment.getTags();

			// Each tag occurrence not in the set is reported separately, so a repeated unknown tag
			// gives repeated messages.
			for (int i=0; i<tags.Length; i++)
				if (!validTags.contains(tags[i].getTag()))
					message(comment, "AuditBTJC.1", new Object[] { tags[i].getTag() });
		}
	}
} /* com.elrevia.velbero.audit.plugin */
