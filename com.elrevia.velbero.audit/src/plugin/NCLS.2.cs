/*
 * Reports every label on a statement inside a switch body and names the label in the message. Each
 * switch group's statements are walked, and one AuditNCLS.1 message is issued per label, so a
 * statement with two labels yields two messages.
 */
using java.lang;
using java.util;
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
	public class NCLS : AuditRule
	{
		public NCLS() : base(1)
		{
		}

		public override void visitSwitchStatement(AptSwitchStatement stmt)
		{
			foreach (AptSwitchGroup group in stmt.getBody())
			{
				foreach (AptStatement s in group.getStatements())
				{
					AptLabel[] labels = s.getLabels();
					for (int k = 0; k < labels.Length; k++)
						this.message(labels[k], "AuditNCLS.1", new object[]{labels[k].getLabelName()});
				}
			}
		}
	}
}
