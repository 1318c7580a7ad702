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
	public class NFSA : AuditRule
	{
		public NFSA() : base(4)
		{
		}

		/// <summary>
		/// Only fields are considered. A static field that is not final is reported.
		/// </summary>
		public override void visitVariable(AptVariable field)
		{
			if (field.getKind() != AptObject.FIELD)
			  return;
			if (field.isStatic() && !field.isFinal())
			{
				IAuditMessage msg = this.message(field, "AuditNFSA.1", new object[]{field});
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
					// The keyword is inserted at the start of the enclosing declaration, ahead of
					// any modifiers already there.
					fix.insert(field.getParent().getPosition(), "final ");
				}
			}
		}
	}
}
