/*
 * Reports a class that has java.lang.Cloneable among the entries of getInherited when findMethod,
 * called with "clone()" and false, returns null for it.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;

namespace com.elrevia.velbero.audit.plugin
{
	public class DCFC : AuditRule
	{
		public DCFC():base(4)
		{
		}
		
		public override void  visitClass(AptClass decl)
		{
			AptClass[] inherited = decl.getInherited();
			for (int i = 0; i < inherited.Length ; i++)
			{
				if (com.ms.vjsharp.lang.StringImpl.equals("java.lang.Cloneable", ((AptDeclaration) inherited[i]).getQualifiedName()))
				{
					if (decl.findMethod("clone()", false) == null)
					{
						message(decl, "AuditDCFC.1", new System.Object[]{decl});
					}
					// Stops at the first Cloneable entry, so a class is reported at most once.
					break;
				}
			}
		}
	}
}
