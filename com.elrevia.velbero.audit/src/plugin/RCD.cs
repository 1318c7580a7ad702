/*
 * Reports three kinds of possibly useless class, each switchable by a parameter. The first is
 * public classes with no public or protected member beyond those declared by a class where
 * isObject holds. The second is top-level classes whose constructors are all private and that
 * expose no non-private static member. The third is non-public classes with public constructors.
 * Abstract classes are never reported, and neither are types of kind 315 in language 16.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RCD
        : AuditRuleImpl
    {
        /// <summary>
        /// The three flags are filled by setParameters; each defaults to true when the registry
        /// holds no value.
        /// </summary>
        private bool checkPublic;
        private bool checkNonInstantiable;
        private bool checkNonPublic;

        public RCD()
            : base(4)
        {
        }

        public override void visitClass(AptClass type)
        {
            if (type.isAbstract())
                return;

            if (type.getKind() == AptObject.MODULE_DECLARATION && type.getLanguage() == 16)
                return;

            if (type.isPublic() && checkPublic && !hasUsefulMembers(type))
            {
                message(type, "AuditRCD.1", new Object[]{type});
            }
            
            if (isNonInstantiable(type) && checkNonInstantiable && !hasNonPrivateStaticMembers(type))
            {
                message(type, "AuditRCD.2", new Object[]{type});
            }
            
			if (checkNonPublic && !type.isPublic())
            {
                AptMethod[] constructors = type.getConstructors();
                // Each public constructor of a non-public class gets its own message, which
                // carries the class as its argument.
                for (int i = 0; i < constructors.Length; i++)
                    if (constructors[i].isPublic())
                    {
                        message(constructors[i], "AuditRCD.3", new Object[]{type});
                    }
            }
        }

        public override void setParameters(IParameterRegistry registry)
        {
            checkPublic = registry.getBooleanValue("check-public", true);
            checkNonInstantiable = registry.getBooleanValue("check-non-instantiable", true);
            checkNonPublic = registry.getBooleanValue("check-non-public", true);
        }

        private bool hasUsefulMembers(AptClass type)
        {
            // Members whose declaring class satisfies isObject are skipped. A class whose only
            // public or protected members come from such a class therefore has no useful members.
            AptDeclaration[] members = type.getAllMembers();
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i].isProtected() || members[i].isPublic())
                {
                    if (((AptObject)members[i]).getDeclaringClass().isObject())
                    {
                        continue;
                    }

                    return true;
                }
            }

            return false;
        }

        private bool isNonInstantiable(AptClass type)
        {
            // Only top-level classes qualify; a nested class always returns false.
            if (type.getDeclaringClass() == null)
            {
                AptMethod[] constructors = type.getConstructors();
                // A class with no declared instance constructor (a static one makes no instance)
                // counts as instantiable, and so does one with any non-private constructor.
                if (System.Linq.Enumerable.All(constructors, c => c.isStatic()))
                    return false;
                for (int i = 0; i < constructors.Length; i++)
                    if (!constructors[i].isPrivate())
                        return false;
                return true;
            }
            return false;
        }

        private bool hasNonPrivateStaticMembers(AptClass type)
        {
            // Only members from getMembers are checked here, whereas hasUsefulMembers uses
            // getAllMembers.
            AptDeclaration[] members = type.getMembers();
            for (int i = 0; i < members.Length; i++)
                if (members[i].isStatic() && !members[i].isPrivate())
                    return true;
            return false;
        }
    }

}
