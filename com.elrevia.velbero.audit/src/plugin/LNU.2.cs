/*
 * Reports every label on a visited statement that has no references, each with its own message;
 * statements without labels produce nothing.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class LNU : AuditRule
	{
		public LNU()
			: base(1)
		{
		}
		
		public override void  visitStatement(AptStatement stmt)
		{
			AptLabel[] labels = stmt.getLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].getReferences().Length == 0)
					message(labels[i], "AuditLNU.1");
			}
		}
	}
}
