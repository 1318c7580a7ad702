/*
 * Reports each field of a class whose name matches a field found through its first superclass that
 * the subclass can access, and nests a message on the hidden field naming the subclass's declaring
 * class.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
namespace com.elrevia.velbero.audit.plugin
{
	public class HIF : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public HIF() : base(4)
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
				com.elrevia.velbero.apt.AptVariable[] fields = subclass.getFields();
				for (int i = 0; i < fields.Length; i++)
				{
					com.elrevia.velbero.apt.AptVariable field = fields[i];
					com.elrevia.velbero.apt.AptVariable hidden = superClass.findField(field.getName(), true);
					// A same-named superclass field the subclass can't access is not reported.
					if (hidden != null && subclass.isSuperclassMemberAccessible(hidden))
					{
						IAuditMessage fieldMessage = message(field, "AuditHIF.1", new System.Object[]{field, hidden.getDeclaringClass()});
						if (fieldMessage != null)
							message(fieldMessage, hidden, "AuditHIF.2", new System.Object[]{hidden, field.getDeclaringClass()});
					}
				}
			}
		}
	}
}
