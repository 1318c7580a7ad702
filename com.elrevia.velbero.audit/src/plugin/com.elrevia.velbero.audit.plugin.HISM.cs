/*
 * Reports each method of a class whose signature matches a static method found through its first
 * superclass that the subclass can access, and nests a message on that superclass method naming
 * the subclass.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class HISM : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public HISM() : base(4)
		{
		}
		
		public override void  visitClass(com.elrevia.velbero.apt.AptClass subclass)
		{
			com.elrevia.velbero.apt.AptClass[] superClasses = subclass.getSuperClass();
			// Only the first entry of getSuperClass is searched; a class with none is skipped
			// entirely.
			com.elrevia.velbero.apt.AptClass superClass = superClasses != null && superClasses.Length > 0 ? superClasses[0] : null;
			if (superClass != null)
			{
				com.elrevia.velbero.apt.AptMethod[] methods = subclass.getMethods();
				for (int i = 0; i < methods.Length; i++)
				{
					com.elrevia.velbero.apt.AptMethod method = methods[i];
					com.elrevia.velbero.apt.AptMethod hidden = superClass.findMethod(method.getSignature(), true);
					// A matching instance method in the superclass is not reported here; only a
					// static one counts.
					if (hidden != null && hidden.isStatic() && subclass.isSuperclassMemberAccessible(hidden))
					{
						IAuditMessage methodMessage = message(method, "AuditHISM.1", new System.Object[]{method, hidden.getDeclaringClass()});
						if (methodMessage != null)
							message(methodMessage, hidden, "AuditHISM.2", new System.Object[]{hidden, subclass});
					}
				}
			}
		}
	}
}
