namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.ms.vjsharp.lang;

    /// <summary>
    /// RequiresFinder:
    /// Base class for audits that check classes derived from one of a set of
    /// required classes.
    /// </summary>
    public abstract class RequiresFinder : AuditRule
    {
        /// <summary>
        /// Array of classes for the given doclet to match by this filter.
        /// It is filled from getRequiredClasses when the parameters are set.
        /// </summary>
        public AptClass[] requiredClasses;

        /// <summary>
        /// Checks a class that derives from the given required class.
        /// </summary>
        public abstract override void checkProviderClass(AptClass type, AptClass requiredClass);

        /// <summary>
        /// Returns the classes to match by this filter.
        /// </summary>
        public abstract override AptClass[] getRequiredClasses();

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public RequiresFinder() : base(AuditRule.METHOD_UNIT)
        {
        }

        /// <summary>
        /// Implements the AuditRule type visitor check that searches the class
        /// type for any of the specified classes that are re required.
        /// </summary>
        public override void visitClass(AptClass decl)
        {
            // requiredClasses is null until setParameters runs, so setParameters must come before
            // the first visit. The class itself is not matched against a required class here, only
            // its ancestors are.
            for (int i = 0; i < requiredClasses.Length; ++i)
                if (checkRequiredClass(decl, requiredClasses[i], false))
                    checkProviderClass(decl, requiredClasses[i]);
        }

        /// <summary>
        /// Checks if this type is or implements the specified interface.
        /// </summary>
        public override bool checkRequiredClass(AptClass decl, AptClass requiredClass)
        {
            return checkRequiredClass(decl, requiredClass, true);
        }

        /// <summary>
        /// Checks if this type implements the specified interface.
        /// </summary>
        public override bool checkRequiredClass(AptClass decl, AptClass requiredClass,
             bool checkSelfClass)
        {
            // Null on either side gives false, which also absorbs null entries in requiredClasses.
            if (decl == null || requiredClass == null)
                return false;
            
            if (checkSelfClass && requiredClass.Equals(decl))
                return true;
            
            // The search walks getInherited recursively with checkSelfClass on, so any ancestor at
            // any depth matches. It is depth-first and ends at the first hit.
            AptClass[] interfaces = decl.getInherited();
            for (int i = 0; i < interfaces.Length; ++i)
                if (checkRequiredClass(interfaces[i], requiredClass, true))
                    return true;
            
            return false;
        }

        /// <summary>
        /// Checks if the given method type can throw the requested exception.
        /// </summary>
        public override bool checkThrowsException(AptMethod method, AptClass exceptionClass)
        {
            // An exception matches if it is the given class or inherits from it.
            AptClass[] classes = method.getExceptions();
            for (int i = 0; i < classes.Length; ++i)
                if (checkRequiredClass(classes[i], exceptionClass))
                    return true;
            return false;
        }

        /// <summary>
        /// Checks if this class posesses a public constructor without parameters.
        /// </summary>
        public override bool checkConstructor(AptClass decl)
        {
            AptMethod[] constructors = decl.getConstructors();
            for (int i = 0; i < constructors.Length; ++i)
                if (constructors[i].isPublic() &&
                    constructors[i].getParameters().Length == 0)
                    return true;
            
            return false;
        }

        /// <summary>
        /// Checks if this method type is an finalize method.
        /// </summary>
        public override bool isFinalizeMethod(AptMethod method)
        {
            // The match is on the exact signature text "finalize()", so overloads with parameters
            // do not count.
            return StringImpl.equals("finalize()", method.getSignature());
        }

        /// <summary>
        /// Checks if the given method name matches part or all of the type name.
        /// </summary>
        public override bool matchMethod(AptMethod method, String methodName)
        {
            // This is a prefix match: the method name "getValue" matches "get".
            return StringImpl.startsWith(method.getName(), methodName);
        }

        /// <summary>
        /// Checks if the given method name matches exactly the given type name.
        /// </summary>
        public override bool equalsMethod(AptMethod method, String methodName)
        {
            return StringImpl.equals(method.getName(), methodName);
        }

        /// <summary>
        /// @see Registry#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            // The required classes are fixed at parameter time. The registry itself is not read.
            requiredClasses = getRequiredClasses();
        }
    }
}
