/*
 * Reports variables of kind 100 that are static, final and not private when their declaring class
 * is not an interface; variables of other kinds return at once.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;

namespace com.elrevia.velbero.audit.plugin
{
	public class DCI : AuditRule
	{
		public DCI():base(4)
		{
		}
		
		public override void  visitVariable(AptVariable field)
		{
			if (((AptObject) field).getKind() != 100)
				return ;
			
			if (!((AptObject) field).getDeclaringClass().isInterface() && !field.isPrivate() && field.isStatic() && field.isFinal())
			{
				message(field, "AuditDCI.1", new System.Object[]{field});
			}
		}
	}
}
