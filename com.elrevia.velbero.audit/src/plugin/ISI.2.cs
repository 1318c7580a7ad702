/*
 * Reports a class if any inherited type's qualified name starts with a prefix in sqlprefix. The
 * visit returns after the first match, so a class with several matching supertypes still gets only
 * one message.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class ISI : AuditRule
	{
		private System.String[] sqlprefix;
		
		public ISI()
			: base(4)
		{
			sqlprefix = new System.String[]{"java.sql.", "java.text."};
		}
		
		public override void  visitClass(AptClass type)
		{
			AptClass[] inherited = type.getInherited();
			System.String name;
			for (int j = 0; j < inherited.Length; j++)
			{
				AptClass element = inherited[j];
				name = element.getQualifiedName();
				for (int i = 0; i < sqlprefix.Length; i++)
					if (name.StartsWith(sqlprefix[i]))
					{
						message(type, "AuditISI.1");
						return ;
					}
			}
		}
	}
}
