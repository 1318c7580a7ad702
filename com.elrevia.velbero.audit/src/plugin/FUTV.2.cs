/*
 * Reports private object fields whose value is set but never used, once per analyzed variable,
 * with the variable itself as the only message argument.
 */
using System;
using com.ms.vjsharp.cor.cast;
using com.ms.vjsharp.cor.condop;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.audit.plugin
{
	public class FUTV : AuditRule
	{
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public FUTV() : base(4)
		{
		}

		public override void  analyzeVariable(com.elrevia.velbero.apt.AptVariable var)
		{
			// All four tests must pass, so a field that is never set is not reported.
			if (((com.elrevia.velbero.apt.AptDeclaration) var).isPrivate() && var.isObjectField() && !var.isValueUsed() && var.isValueSet())
			{
				FUTV rule = this;
				com.elrevia.velbero.apt.AptVariable variable = var;
				System.String key = "AuditFUTV.1";
				int length = 1;
				System.Object[] args = new System.Object[length];
				args[0] = var;
				rule.message((com.elrevia.velbero.apt.AptObject) variable, key, args);
			}
		}
	}
}
