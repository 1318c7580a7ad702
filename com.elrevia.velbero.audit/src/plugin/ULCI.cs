/*
 * Reports fields, formal parameters and method return types declared with a concrete class that
 * derives from a collection interface, and names that interface in the message. checkType compares
 * the referenced class, or its template for generic instances, against an ordered interface list.
 * The list is built from the model on first use, according to the declaration's language.
 */
namespace com.elrevia.velbero.audit.plugin
{
	
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptModel = com.elrevia.velbero.apt.AptModel;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	public class ULCI : AuditRuleImpl
	{
		/// <summary>
		/// Filled on the first checkType call whose declaration has language 1, or 2 or 4, and
		/// reused for every later call.
		/// </summary>
		private AptClass[] interfaces;
		public ULCI():base(4)
		{
		}
		public override void  visitVariable(AptVariable var)
		{
			ULCI uLCI = this;
			if (var.isFormalParameter() || var.isObjectField())
				uLCI.checkType(var, var.getType());
		}
		public override void  visitMethod(AptMethod method)
		{
			ULCI uLCI = this;
			uLCI.checkType(method, method.getReturnType());
		}
		private void  checkType(AptDeclaration decl, AptType type)
		{
			AptClass c = type.getReferencedClass();
			if (c == null)
				return ;
			if (interfaces == null)
                if (decl.getLanguage() == 1)
				{
					AptModel model = getModel();
					interfaces = new AptClass[]{
						model.findClass("java.util.List"),
						model.findClass("java.util.SortedMap"),
						model.findClass("java.util.Map"),
						model.findClass("java.util.SortedSet"),
						model.findClass("java.util.Set")};
				}
                else if (decl.getLanguage() == 2 || decl.getLanguage() == 4)
				{
                    AptModel model = getModel();
					interfaces = new AptClass[]{
						model.findClass("System.Collections.Generic.IDictionary<2>"),
						model.findClass("System.Collections.Generic.IList<1>"),
						model.findClass("System.Collections.IDictionary"),
						model.findClass("System.Collections.IList")};
				}
			if (interfaces == null)
				return ;
			// Generic instances are compared through their template, so a List of String still
			// matches java.util.List.
			if (c.getReferencedTemplate() is AptClass)
				c = (AptClass) c.getReferencedTemplate();

			// Order matters: a type that is the interface itself returns at once, and SortedMap
			// and SortedSet come before Map and Set, so a TreeMap field is reported against
			// SortedMap.
			for (int i = 0; i < interfaces.Length; i++)
			{
				if (c == interfaces[i])
					return ;
				else if (c.isDerivedFrom(interfaces[i]))
				{
					message(decl, "AuditULCI.1", new System.Object[]{interfaces[i]});
					return ;
				}
			}
		}
	}
}
