using System;
using AptDeclaration=com.elrevia.velbero.apt.AptDeclaration;
using AptVariable=com.elrevia.velbero.apt.AptVariable;
using AptMethod=com.elrevia.velbero.apt.AptMethod;
using AptClass=com.elrevia.velbero.apt.AptClass;
using AptPackage=com.elrevia.velbero.apt.AptPackage;
using AptType=com.elrevia.velbero.apt.AptType;
using AptObject=com.elrevia.velbero.apt.AptObject;
using AptAccessExpression=com.elrevia.velbero.apt.AptAccessExpression;
using AptScope=com.elrevia.velbero.apt.AptScope;
using AptCompilationUnit=com.elrevia.velbero.apt.AptCompilationUnit;
using AptObjectCreationExpression=com.elrevia.velbero.apt.AptObjectCreationExpression;
using IParameter=com.elrevia.velbero.core.IParameter;
using IParameterRegistry=com.elrevia.velbero.core.IParameterRegistry;
using IStringParameter=com.elrevia.velbero.core.IStringParameter;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Class containing common functionality for finding usage of deprecated types, packages,
	/// methods and fields within Enterprise JavaBeans (EJB).
	/// </summary>
	public abstract class UsageFinder:AuditRule
	{
		//EJB roles
		private AptClass[] ejbRoles;
		/// <summary>
		/// Filled in setParameters; findClass may leave entries null when the EJB or JMS classes
		/// are not on the model path.
		/// </summary>
		private AptClass messageListener;
		
		// deprecated functionality data members (optionable)
		private java.util.HashSet deprecatedMethods;
		private java.util.HashSet deprecatedFields;
		private java.util.HashSet deprecatedTypes;
		private java.util.HashSet deprecatedPackages;
		/// <summary>
		/// Set by visitClass for each top-level class and read by the visits of its members, so it
		/// relies on a class being visited before its contents.
		/// </summary>
		private bool isEJB;
		
		//message text for deprecated classes, methods, etc. (optionable)
		private String messageText;
		
		/// <summary>
		/// Deprecation sets start empty and are filled only through the add methods; before that
		/// nothing is reported.
		/// </summary>
		public UsageFinder():base(VARIABLE | METHOD | ACCESS_EXPRESSION | OBJECT_CREATION_EXPRESSION | CLASS | COMPILATION_UNIT)
		{
			// default set	
			deprecatedMethods = new java.util.HashSet();
			deprecatedFields = new java.util.HashSet();
			deprecatedTypes = new java.util.HashSet();
			deprecatedPackages = new java.util.HashSet();
			messageText = "Error";
		}
		
		/// <summary>
		/// This method is called when the IAPI is about to run a selected set of 
		/// rules.
		/// </summary>
		/// <param name="registry">A registry holding the plug-in's input parameters</param>

		public override void  setParameters(IParameterRegistry registry)
		{
			//set up JavaBean types
			ejbRoles = new AptClass[]{getModel().findClass("javax.ejb.EJBObject"), getModel().findClass("javax.ejb.EJBLocalObject"), getModel().findClass("javax.ejb.EJBLocalHome"), getModel().findClass("javax.ejb.EJBHome"), getModel().findClass("javax.ejb.SessionBean"), getModel().findClass("javax.ejb.EntityBean"), getModel().findClass("javax.ejb.MessageDrivenBean")};
		    // MessageDrivenBean counts as an EJB role only together with this interface; see
		    // getEJBRole.
		    messageListener = getModel().findClass("javax.jms.MessageListener");
		}

		/// <summary>
		/// This method sets the message text used for deprecated classes, methods, etc.
		/// </summary>
        public override void setMessageText(String messageText)
        {
            this.messageText = messageText;
        }

        public override void addDeprecatedMethods(String[] methods)
        {
            for (int n = 0; n < methods.Length; n++)
                deprecatedMethods.add(methods[n]);
        }

        public override void addDeprecatedFields(String[] fields)
        {
            for (int n = 0; n < fields.Length; n++)
                deprecatedFields.add(fields[n]);
        }

        public override void addDeprecatedTypes(String[] types)
        {
            for (int n = 0; n < types.Length; n++)
                deprecatedTypes.add(types[n]);
        }

        public override void addDeprecatedPackages(String[] packages)
        {
            for(int n=0; n < packages.Length; n++)
                deprecatedPackages.add(packages[n]);
        }
        /// <summary>
        /// This method is called when the IAPI finds a variable or field to check
        /// if its type is considered deprecated.
        /// </summary>
        /// <param name="field">Parsed code of the variable</param>
        public override void visitVariable(AptVariable field)
        {
            // Outside an EJB class no variable, method or access is checked.
            if (isEJB)
                classCheck(field, field.getType());
        }
        /// <summary>
        /// This method is called when the IAPI finds a method to check if its return
        /// type is considered deprecated.
        /// </summary>
        /// <param name="method">Parsed code of the method</param>
        public override void visitMethod(AptMethod method)
        {
            if (isEJB)
                classCheck(method, method.getReturnType());
        }
        /// <summary>
        /// This method is called when the IAPI finds a method or field access
        /// expression to check if the method or field is considered deprecated.
        /// </summary>
        /// <param name="expr">Parsed code of the access expression</param>
        public override void visitAccessExpression(AptAccessExpression expr)
        {
            if (!isEJB)
                return;
            AptDeclaration decl = expr.getReferencedDeclaration();
            if (decl == null)
                return;

            // A method access checks both the method signature and the declaring class, so one
            // access can produce two messages.
            if (decl is AptClass)
                classCheck(expr, (AptClass)decl);
            else if (decl is AptMethod && ((AptDeclaration)((AptMethod)decl).getDeclaringClass()) != null)
            {
                //Method check
                if(deprecatedMethods.contains(((AptDeclaration)decl.getDeclaringClass()).getQualifiedName()+"."+((AptMethod)decl).getSignature()))
                    message(expr, messageText, null);
                classCheck(expr, (AptClass)((AptMethod)decl).getDeclaringClass());
            }
            else if ((decl is AptVariable) && (decl is AptVariable) && deprecatedFields.contains(((AptVariable)decl).getQualifiedName()))
                message(expr, messageText, null);	//field check
        }
        /// <summary>
        /// This method is called when the IAPI finds an object creation exprssion
        /// to check if the object created is considered deprecated.
        /// </summary>
        /// <param name="expr">Parsed code of the object creation</param>
        public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
        {
            // Object creation is checked only inside an EJB class.
            AptClass clas = expr.getObjectClass();
            if (isEJB && clas != null)	//the constructor does not have an associated class!
					if (deprecatedTypes.contains(((AptDeclaration) clas).getQualifiedName()) || deprecatedPackages.contains(((AptDeclaration) ((AptObject) clas).getPackage()).getQualifiedName()))	//package check
						message(expr, messageText, null);
        }
        /// <summary>
        /// This method is called when the IAPI finds a class to check if the class
        /// is an EJB or not.  If it is not an EJB, subsequent events will not be valid
        /// for checking deprecated functionalities.
        /// </summary>
        /// <param name="type">Parsed code of the class declaration</param>
        public override void visitClass(AptClass type)
        {
            // Only top-level classes reset isEJB; nested classes keep the value of their enclosing
            // class.
            if(type.getParent().getKind() == AptScope.APT_TYPE_CODE ||
                type.getParent().getKind() == AptScope.APT_SOURCE_BASE ||
                type.getParent().getKind() == AptScope.APT_COMPILATION_UNIT)
                isEJB = getEJBRole(type) != null;
            if(isEJB)
            {
                // Each inherited type is checked, so extending or implementing a deprecated type
                // is reported on the class.
                AptClass[] supers = type.getInherited();
                for(int n=0; n<supers.Length; n++)
                    classCheck(type, (AptClass)supers[n]);
            }
        }
        /// <summary>
        /// This method is a convenience method for determining whether or not
        /// a class is an EJB or not.
        /// </summary>
        /// <param name="type">The class to check</param>
        /// <returns>EJB role if the class represents one or null if not</returns>
        public override AptClass getEJBRole(AptClass type)
        {
            // The first matching role in array order wins, so a class derived from more than one
            // role returns the earliest one.
            for (int n = 0; n < ejbRoles.Length; n++)
                if (type.isDerivedFrom(ejbRoles[n]))
                {
                    //need to be a message listener too!
                    //this ordering assumes that MessageDrivenBean is last in the list of ejbRoles
                    if (n == ejbRoles.Length - 1)
                        return type.isDerivedFrom(messageListener) ? ejbRoles[n] : null;
                    return ejbRoles[n];
                }
            return null;
        }
        // purpose -- utility method to get at the class of a type
        private void classCheck(AptObject obj, AptType type)
        {
			// Primitive and unresolved types have no class and are skipped.
			if (type == null)
				return ;
			AptClass clas = type.getReferencedClass();
			if (clas == null)
				return ;
			classCheck(obj, clas);
        }
        // purpose -- check the class for deprecation
        private void classCheck(AptObject obj, AptClass clas)
        {	
            // A deprecated class that is also in a deprecated package produces two messages.
            if (deprecatedTypes.contains(((AptDeclaration) clas).getQualifiedName()))
				message(obj, messageText, null);	//class check
            if (deprecatedPackages.contains(((AptDeclaration) ((AptObject) clas).getPackage()).getQualifiedName()))
				message(obj, messageText, null);	//package check
        }
    }
}
