/*
 * Reports any method other than a constructor whose name is exactly equal to its declaring class's
 * name, using case-sensitive string equality.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{

	public class MSNC : AuditRule
	{
		public MSNC()
			: base(4)
		{
		}

		public override void  visitMethod(AptMethod method)
		{
			System.String clsname = ((AptDeclaration) ((AptObject) method).getDeclaringClass()).getName();
			System.String mname = ((AptDeclaration) method).getName();
			if (!method.isConstructor() && mname.Equals(clsname))
			{
				message(method, "AuditMSNC.1", new System.Object[]{method});
			}
		}
	} // Audit - MSNC
}
