/*
 * Reports an interface whose declared modifiers include the 2048 flag, and attaches an automatic
 * fix that deletes the matching modifier token together with the space around it.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class OIM:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OIM():base(4)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			if (type.isInterface() && (type.getDeclaredModifiers() & 2048) != 0)
			{
				IAuditMessage msg = message(type, "AuditOIM.1", new System.Object[]{type});
				// The fix is built only when message returns a message object; if it returns null,
				// no fix is attached.
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, getAutoFixName(msg));
					AptModifier[] modifiers = type.getModifiersList();
					// Only the first modifier carrying the flag is removed, because the break ends
					// the scan.
					for (int i = 0; i < modifiers.Length; i++)
						if ((modifiers[i].getModifier() & 2048) != 0)
						{
							fix.removeWithSpace(modifiers[i].getPosition());
							break;
						}
				}
			}
		} //visitClass
	} //class OIM
	
} //namespace
