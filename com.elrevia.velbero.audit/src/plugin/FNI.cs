/*
 * Reports object fields with full analysis info whose value is read but never set, passing the
 * field as the message argument.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin
{
	
	
	[JavaFlags(32)]
	public class FNI : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public FNI():base(4100)
		{
		}

		public override void analyzeVariable(AptVariable var)
		{
			// Variables of kind 306 whose type is an enum are exempt.
			if (var.getKind() == AptObject.FIELD_DECLARATION && var.getType().isEnum())
				return;
			if (Util.hasFullInfo(var) && var.isObjectField() && var.isValueUsed() && !var.isValueSet())
			{
				message(var, "AuditFNI.1", new System.Object[]{var});
			}
		}
	}
}
