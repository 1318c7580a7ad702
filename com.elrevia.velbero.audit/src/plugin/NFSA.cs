/*
 * Reports static fields not declared final, and when a message is issued it offers an auto-fix
 * that inserts "final " at the position of the field's parent.
 */
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class NFSA : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public NFSA() : base(4)
		{
		}

		public override void visitVariable(AptVariable field)
		{
			// Only field declarations are checked; every other variable kind returns here.
			if (field.getKind() != AptObject.FIELD_DECLARATION)
			  return;
			if (field.isStatic() && !field.isFinal())
			{
				IAuditMessage msg = this.message(field, "AuditNFSA.1", new object[]{field});
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, getAutoFixName(msg));
					fix.insert(field.getParent().getPosition(), "final ");
				}
			}
		}
	}
}
