/*
 * Reports private object fields that the model marks as set but never read, at the field itself
 * with the field as the message argument.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin
{
	
	
	[JavaFlags(32)]
	public class FUTV : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public FUTV():base(4100)
		{
		}

		public override void analyzeVariable(AptVariable var)
		{
			if (var.isPrivate() && var.isObjectField() && !var.isValueUsed() && var.isValueSet())
			{
				message(var, "AuditFUTV.1", new System.Object[]{var});
			}
		}
	}
}
