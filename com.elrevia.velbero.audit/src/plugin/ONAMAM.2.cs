/*
 * Checks each abstract method against every method in its overridden closure and reports it when
 * any of them is not abstract. Each such concrete method is listed as a secondary entry under one
 * primary message.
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
	
	public class ONAMAM:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public ONAMAM():base(4)
		{
		}
		
		/// <summary>
		/// Reports an abstract method that overrides non-abstract methods.
		/// </summary>
		/// <param name="method">The method to visit.</param>
		public override void  visitMethod(AptMethod method)
		{
			IAuditMessage msg = null;
			if (method.isAbstract())
			{
				AptMethod[] overrided = method.getOverriddenClosure();
				for (int i = 0; i < overrided.Length; i++)
					if (!overrided[i].isAbstract())
					{
						// The primary message is created on the first concrete overridden method,
						// so a method whose overridden methods are all abstract gets no report.
						if (msg == null)
							msg = message(method, "AuditONAMAM.1", new System.Object[]{method});
						message(msg, overrided[i], "AuditONAMAM.2", new System.Object[]{overrided[i]});
					}
			}
		} //visitMethod
	} //class ONAMAM
	
} //namespace
