using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
using AptClass = com.elrevia.velbero.apt.AptClass;
using AptVariable = com.elrevia.velbero.apt.AptVariable;
using AptMethod = com.elrevia.velbero.apt.AptMethod;
using AptReturnStatement = com.elrevia.velbero.apt.AptReturnStatement;
using AptObject = com.elrevia.velbero.apt.AptObject;
using AptType = com.elrevia.velbero.apt.AptType;
using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;

namespace com.elrevia.velbero.audit.plugin
{
        /// <summary>
    /// Class can be a utility class. 
        /// An audit rule for finding classes that should be made utility classes.
    /// </summary>
    public class USP : AuditRule
    {
		/// <summary> 
		/// ctor
		/// </summary>
        public USP()
            : base(CLASS)
        {
        }
		
        /// <summary>
        /// This method is called when class declarations are found.  
        /// The class must be public with all static fields and 
        /// methods and must not be derived from other classes. 
        /// </summary>
        /// <param name="type">The class check</param>
        public override void visitClass(AptClass type)
        {
            //check to ensure class is public, has at least one non-final static field, 
            //all fields are static and non-final, and all methods are static
            AptClass superClass = type.getSuperClass();
            // Only public classes extending Object directly, or with no superclass, are
            // candidates.
            if (type.isPublic() && (superClass == null || superClass.isObject()))
            {
                // Final, abstract and interface types are excluded.
                if (!type.isFinal() && !type.isInterface() && !type.isAbstract())
                {
                    bool hasNonFinalStatFields = false;

                    bool nonStaticFields = false;
                    AptVariable[] fields = type.getFields();
                    for (int n = 0; n < fields.Length; n++)
                    {
                        // Any final or instance field sets nonStaticFields, which blocks the
                        // report.
                        if (fields[n].isStatic() && !fields[n].isFinal())
                        {
                            hasNonFinalStatFields = true;
                        }
                        else
                        {
                            nonStaticFields = true;
                            break;
                        }
                    }

                    bool staticMethods = false;
                    bool nonStaticMethods = false;
                    AptMethod[] methods = type.getMethods();
                    // A class with no methods leaves staticMethods false and is never reported.
                    for (int n = 0; n < methods.Length; n++)
                        if(methods[n].isStatic())
                            staticMethods = true;
                        else
                        {
                            nonStaticMethods = true;
                            break;
                        }

                    // The class is reported only with at least one non-final static field, at
                    // least one method, all methods static, and no final or instance field.
                    if (hasNonFinalStatFields)
                    {
                        if (staticMethods && !nonStaticFields && !nonStaticMethods)
                        {
                            message(type, "AuditUSP.1", null);
                        }
                    }
                }
            }
        }
    }
}
