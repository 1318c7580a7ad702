/*
 * Reports a synchronized method whose overriders include non-synchronized methods, with one
 * primary message and a secondary entry for each unsynchronized overrider.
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
	
	public class OSMWNS:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OSMWNS():base(4)
		{
		}
		
		/// <summary>
		/// Reports a synchronized method overridden by non-synchronized methods.
		/// </summary>
		/// <param name="method">The method to visit.</param>
		public override void  visitMethod(AptMethod method)
		{
			if (method.isSynchronized())
			{
				AptMethod[] overrides = method.getOverriders();
				IAuditMessage msg = null;
				for (int i = 0; i < overrides.Length; i++)
					if (!overrides[i].isSynchronized())
					{
						// If message returns null, msg stays null, no secondary entry is added,
						// and creation is tried again on the next unsynchronized overrider.
						if (msg == null)
							msg = message(method, "AuditOSMWNS.1", new System.Object[]{method});
						if (msg != null)
							message(msg, overrides[i], "AuditOSMWNS.2", new System.Object[]{overrides[i]});
					}
			}
		} //visitMethod
	} //class OSMWNS
	
} //namespace
