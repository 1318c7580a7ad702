namespace com.elrevia.velbero.audit.plugin
{
    using System;
    
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    
    /// <summary>
    /// AuditRCD: Make classes abstract and constructors non-public if the user isn't
    /// supposed to instantianate the class.
    /// 
    /// Some classes are not meant to be instantianted on their own.  Such classes
    /// should be declared abstract in order to prevent direct instantiation.  Something
    /// wants to directly instantiate a class, then it will have to either use a local
    /// factory method to instantiate it directly (such factory methods are
    /// typically used with immutable classes, such as Byte and Character) or somehow
    /// subclass the abstract class to create an instantiable subclass.... Abstract
    /// classes with only private constructors can be chosen if the only intended
    /// instantiations of the class are within the toplevel class itself and not within
    /// nested classes (recall that private constructors are accessible to nested
    /// classes).  Sometimes private constructors can be used even without breaking the
    /// dependency between the outer class and its inner classes in order to prevent
    /// normal instantiation of the class outside the outer class.  This can be an
    /// effective technique for classes that shouldn't be used outside their context
    /// and yet don't need to be explicitly instantiated within this toplevel context
    /// itself.
    /// 
    /// As usual, there are some exceptions to these refactoring patterns.  In some cases
    /// the constructor may be abstract.  It's possible to test for such situations by
    /// checking if class members exist that are public or protected and if so the
    /// class isn't likely something that is intended to never be instantiated.
    /// Similarly, if the class is not public nor protected then it might be something
    /// non-abstract intended only for internal use.  Finally, certain kinds of classes
    /// such as those that aren't named (anonymous) or nested within abstract classes
    /// don't want their constructors named either.
    /// </summary>
    public class RCD : AuditRule
    {
        private bool m_checkpublic;
        private bool m_checknonabstract;
        private bool m_checknonpublic;

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public RCD() : base(AuditRule.METHOD_UNIT)
        {
        }
        
        /// <summary>
        /// @see AptVisitor#visitClass
        /// </summary>
        public override void visitClass(AptClass type)
        {
            // Abstract classes cannot be instantiated directly and are never reported.
            if (type.isAbstract())
                return;

            // A public class is reported when it has no public members except those declared by
            // Object, and no public or protected constructor.
            if (type.isPublic() && m_checkpublic && !hasmembers(type))
                message(type, "AuditRCD.1", new Object[]{type});

            // A top-level class whose constructors are all private is reported if no non-private
            // static member exists to use it through.
            if (isConstructorPrivate(type) && m_checknonabstract && !hasstaticmembers(type))
                message(type, "AuditRCD.2", new Object[]{type});
            
            // Public constructors in a non-public class are reported one by one.
            if (m_checknonpublic && !type.isPublic())
            {
                AptMethod[] meths = type.getConstructors();
                for (int i = 0; i < meths.Length; ++i)
                    if (meths[i].isPublic())
                        message(meths[i], "AuditRCD.3", new Object[]{type});
            }
        }

        /// <summary>
        /// @see com.elrevia.velbero.core.Registerable#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            // All three checks default to on when the parameters are missing.
            m_checkpublic = registry.getBooleanValue("check-public", true);
            m_checknonabstract = (bool) registry.getBooleanValue("check-non-instantiable", true);
            m_checknonpublic = (bool) registry.getBooleanValue("check-non-public", true);
        }

        private bool hasmembers(AptClass type)
        {
            if (hasmembers(type.getMembers()))
                return true;
            AptMethod[] cons = type.getConstructors();
            for (int i = 0; i < cons.Length; ++i)
                if (cons[i].isProtected() || cons[i].isPublic())
                    return true;
            return false;
        }

        private bool isConstructorPrivate(AptClass type)
        {
            // Nested classes never count as having private constructors, because outer and nested
            // classes can reach each other's private constructors.
            if (type.getDeclaringClass() == null)
            {
                AptMethod[] cons = type.getConstructors();

                // A class with no declared constructors is not treated as private-only.
                if (cons.Length == 0)
                    return false;
                
                for (int i = 0; i < cons.Length; ++i)
                    if (!cons[i].isPrivate())
                        return false;
                
                return true;
            }
            return false;
        }

        private bool hasstaticmembers(AptClass type)
        {
            AptDeclaration[] members = type.getMembers();
            for (int i = 0; i < members.Length; ++i)
                if (members[i].isStatic() && !members[i].isPrivate())
                    return true;
            return false;
        }

        /// <summary>
        /// Public members whose declaring class is Object do not count, so inherited Object methods
        /// alone do not make a class usable.
        /// </summary>
        private bool hasmembers(AptDeclaration[] members)
        {
            for (int i = 0; i < members.Length; ++i)
                if (members[i].isPublic())
                    if (members[i].getDeclaringClass() != null &&
                        members[i].getDeclaringClass().isObject())
                        continue;
                    else
                        return true;
            return false;
        }
    }
}
