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
	
	public class OPM:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OPM():base(4)
		{
		}
		
		/// <summary>
		/// Reports a private method that overrides another method.
		/// </summary>
		/// <param name="method">The method to visit.</param>
		public override void  visitMethod(AptMethod method)
		{
			if (method.isPrivate())
			{
				AptMethod[] parents = method.getOverridden();
				// Read/write accessor methods are excluded from the report.
				if (parents.Length > 0 && !Util.isReadWriteMethod(method))
					message(method, "AuditOPM.1", new System.Object[]{method});
			}
		} //visitMethod
	} //class OPM
	
} //namespace
