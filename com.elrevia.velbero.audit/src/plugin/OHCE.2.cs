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
	/// <summary>
	/// Reports a class that defines only one of equals and hashCode, or of Equals and GetHashCode
	/// in C#.
	/// </summary>
	public class OHCE:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public OHCE():base(4)
		{
		}

		/// <summary>
		/// This method is called when a class in being visited.
		/// We check that if a class override {@link java.lang.Object#equals Object.equals()},
		/// it must also override {@link java.lang.Object#hashCode Object.hashCode()}.
		/// </summary>
		/// <param name="type">The class to visit.</param>
		public override void  visitClass(AptClass type)
		{
			bool hasEquals = false;
			bool hasHashCode = false;
			AptMethod m;
			
			// Language 1 is taken as Java and 2 as C#; any other value leaves both flags false, so
			// no message is reported.
			if (type.getLanguage() == 1)
			{
				m = type.findMethod("equals(java.lang.Object)", false);
				hasEquals = (m != null && m.isPublic());
				m = type.findMethod("hashCode()", false);
				hasHashCode = (m != null && m.isPublic());
			}
			else if (type.getLanguage() == 2)
			{
				m = type.findMethod("Equals(System.Object)", false);
				// In C# the method must also be an override, so a "new" Equals that hides the base
				// one does not count.
				hasEquals = (m != null && m.isPublic() && m.isOverride());
				m = type.findMethod("GetHashCode()", false);
				hasHashCode = (m != null && m.isPublic() && m.isOverride());
			}
			// Message ids ending in .1 are the Java wording and ids ending in .2 are the C#
			// wording.
			if (hasEquals && !hasHashCode)
				message(type, (type.getLanguage() != 1?"AuditOHCE.1.2":"AuditOHCE.1.1"), new Object[]{type});
			else if (!hasEquals && hasHashCode)
				message(type, (type.getLanguage() != 1?"AuditOHCE.2.2":"AuditOHCE.2.1"), new Object[]{type});
		} //visitClass
	} //class OHCE
	
} //namespace
