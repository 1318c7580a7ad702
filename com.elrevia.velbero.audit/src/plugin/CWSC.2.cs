/*
 * Reports a class whose simple name, prefixed with "java.lang.", is a class that
 * java.lang.Class.forName can load in the running analyser; for example, a class named String
 * gives "java.lang.String". A ClassNotFoundException means there is no clash and is swallowed.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;

namespace com.elrevia.velbero.audit.plugin
{
	public class CWSC : AuditRule
	{
		public CWSC():base(4)
		{
		}
		
		public override void  visitClass(AptClass type)
		{
			System.String name = ((AptDeclaration) type).getName();
			try
			{
				System.String fqn = new System.Text.StringBuilder().Append("java.lang.").Append(name).ToString();
				java.lang.Class.forName(fqn);
				message(type, "AuditCWSC.1", new System.Object[]{fqn});
			}
			catch (java.lang.ClassNotFoundException)
			{
			}
		}
	}
}
