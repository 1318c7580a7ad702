using System;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> DeclareLessSpecificvariables
	/// </summary>
	public class DLSV : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
        AptClass[] basetypes;
		
        public DLSV()
            : base(5)
        {
        }

        /// <summary>
        /// Must be called by the rule manager or whatever entity "owns"
        /// an instance of this class, like a constructor (good luck in
        /// finding a defined order for constructor calls; partial ordering
        /// is not enough!) or something along those lines...
        /// </summary>
        /// <param name="registry"></param>
        public override void setParameters(IParameterRegistry registry)
        {
            // findClass can give null for an unresolved class; the second loop skips null entries,
            // and an unresolved type never equals a resolved one.
            basetypes = new AptClass[] { getModel().findClass("java.util.List"),
                                               getModel().findClass("java.util.SortedSet"),
                                               getModel().findClass("java.util.Set") };
		}

		public override void visitVariable(AptVariable var)
		{
            // Unresolved types return null and are ignored rather than reported.
            AptClass type = var.getType().getReferencedClass();
            // Same deal here: some builtin stuff isn't resolved, and we can't check
            // against a class we don't know... In those cases getReferencedClass()
            // is null, and where they affect a built-in class, such as a library class,
            // we simply prefer to ignore it; qualified names might coincide.
            // This piece of odd-looking code removed trouble with checks of basic
            // types, class String etc.
            if (type != null)
			{
                // Declaring with an interface itself is the desired form; this exit must come
                // before the derived check.
                for (int i = 0; i < basetypes.Length; i++)
                    if (type == basetypes[i])
                        // The reference is the "basetype" itself, e.g.: var is
                        // declared as e.g. a List; return
                        return;

                // Order matters: List before SortedSet before Set, so a type is reported against
                // the first base it derives from, and only once.
                for (int i = 0; i < basetypes.Length; i++)
                    if (basetypes[i] != null && type.isDerivedFrom(basetypes[i]))
                    {
                        message(var, "AuditDLSV.1", new object[] { var, basetypes[i] });
                        return;
                    }
			}
		}
    }
}
