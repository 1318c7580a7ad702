/*
 * Base for rules that report uses of configured deprecated types, packages, methods and fields
 * inside EJB classes. Subclasses fill the sets through the add methods and choose the message key
 * with setMessageText. visitClass decides, for classes under certain parent kinds, whether the
 * class plays an EJB role and stores the answer in inEjbClass. The other visitors check
 * declarations, accesses and object creations only while that flag is set. Every match is reported
 * with the same message key.
 */
using System;

namespace com.elrevia.velbero.audit.plugin
{
	
	using AptAccessExpression = com.elrevia.velbero.apt.AptAccessExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptModel = com.elrevia.velbero.apt.AptModel;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptObjectCreationExpression = com.elrevia.velbero.apt.AptObjectCreationExpression;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
	public abstract class UsageFinder : AuditRuleImpl
	{
		/// <summary>
		/// Looked up on the first getEJBRole call; the message-driven bean entry must stay last,
		/// because getEJBRole treats the last index specially.
		/// </summary>
		private AptClass[] ejbInterfaces;
		private AptClass messageListener;
		/// <summary>
		/// Hashtables used as sets of qualified names, each stored as both key and value, so
		/// duplicates collapse.
		/// </summary>
		private System.Collections.Hashtable deprecatedMethods;
		private System.Collections.Hashtable deprecatedFields;
		private System.Collections.Hashtable deprecatedTypes;
		private System.Collections.Hashtable deprecatedPackages;
		/// <summary>
		/// Shared across visits: set by visitClass for classes under the listed parent kinds and
		/// read by every other visitor.
		/// </summary>
		private bool inEjbClass;
        private System.String messageText;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public UsageFinder():base(6)
		{
		    deprecatedMethods = new System.Collections.Hashtable();
			deprecatedFields = new System.Collections.Hashtable();
			deprecatedTypes = new System.Collections.Hashtable();
			deprecatedPackages = new System.Collections.Hashtable();
			// Message key used until setMessageText is called.
			messageText = "Error";
		}
		private void  findEJBInterfaces()
		{
			AptModel model = getModel();
			com.elrevia.velbero.apt.AptClass[] arr = new com.elrevia.velbero.apt.AptClass[7];
			arr[0] = model.findClass("javax.ejb.EJBObject");
			arr[1] = model.findClass("javax.ejb.EJBLocalObject");
			arr[2] = model.findClass("javax.ejb.EJBLocalHome");
			arr[3] = model.findClass("javax.ejb.EJBHome");
			arr[4] = model.findClass("javax.ejb.SessionBean");
			arr[5] = model.findClass("javax.ejb.EntityBean");
			arr[6] = model.findClass("javax.ejb.MessageDrivenBean");
			ejbInterfaces = arr;
			messageListener = model.findClass("javax.jms.MessageListener");
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  setMessageText(System.String messageText)
		{
			this.messageText = messageText;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  addDeprecatedMethods(System.String[] methods)
		{
			for (int i = 0; i < methods.Length; i++)
                deprecatedMethods[methods[i]] = methods[i];
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  addDeprecatedFields(System.String[] fields)
		{
			for (int i = 0; i < fields.Length; i++)
                deprecatedFields[fields[i]] = fields[i];
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  addDeprecatedTypes(System.String[] types)
		{
			for (int i = 0; i < types.Length; i++)
                deprecatedTypes[types[i]] = types[i];
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  addDeprecatedPackages(System.String[] packages)
		{
			for (int i = 0; i < packages.Length; i++)
                deprecatedPackages[packages[i]] = packages[i];
		}
		public override void  visitVariable(AptVariable field)
		{
			UsageFinder uF = this;
			
			if (uF.inEjbClass)
				uF.processType(field, field.getType());
		}
		public override void  visitMethod(AptMethod method)
		{
			UsageFinder uF = this;

			if (uF.inEjbClass)
				uF.processType(method, method.getReturnType());
		}
		public override void  visitAccessExpression(AptAccessExpression expr)
		{
			UsageFinder uF = this;

			if (uF.inEjbClass)
			{
				AptDeclaration decl = expr.getReferencedDeclaration();
				if (decl == null)
					return ;
				if (decl is AptClass)
					uF.processClass(expr, (AptClass) decl);
				else if (decl is AptMethod && decl.getDeclaringClass() != null)
				{
                    // A method matches by its declaring class's qualified name, a dot and its
                    // signature, so entries given to addDeprecatedMethods must use that form. The
                    // declaring class is then checked as a type as well.
                    if (deprecatedMethods.Contains(decl.getDeclaringClass().getQualifiedName() + "." + ((AptMethod) decl).getSignature()))
                        message(expr, messageText, null);
					uF.processClass(expr, decl .getDeclaringClass());

				}
				else if (decl is AptVariable)
					if (deprecatedFields.Contains(((AptVariable) decl).getQualifiedName()))
                        message(expr, messageText, null);
			}
		}
		public override void  visitObjectCreationExpression(AptObjectCreationExpression expr)
		{

			if (inEjbClass)
			{
				AptClass type = expr.getObjectClass();
				if (type != null)
					if (deprecatedTypes.Contains(type.getQualifiedName()) || type.getPackage() != null && deprecatedPackages.Contains(type.getPackage().getQualifiedName()))
                        message(expr, messageText, null);
			}
		}
		public override void  visitClass(AptClass type)
		{
			UsageFinder uF = this;

			// For any other parent kind, the flag keeps the value set by the last class that
			// changed it.
			switch (type.getParent().getKind())
			{
				
				case AptObject.MODEL: case AptObject.COMPILATION_UNIT: case AptObject.PACKAGE_DECLARATION:
                    uF.inEjbClass = getEJBRole(type) != null;
					break;
				
			}
			if (inEjbClass)
			{
				// Every ancestor returned by getAncestors is checked against the deprecated types
				// and packages.
				AptClass[] ancestors = type.getAncestors();
				for (int i = 0; i < ancestors.Length; i++)
					uF.processClass(type, ancestors[i]);
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual AptClass getEJBRole(AptClass type)
		{
			UsageFinder uF = this;

			if (ejbInterfaces == null)
				uF.findEJBInterfaces();
			// Returns the first interface the class derives from; the last entry counts only when
			// the class also derives from javax.jms.MessageListener.
			for (int i = 0; i < ejbInterfaces.Length; i++)
				if (type.isDerivedFrom(ejbInterfaces[i]))
					return (i == ejbInterfaces.Length - 1 && !type.isDerivedFrom(messageListener))?null:ejbInterfaces[i];
			return null;
		}
		private void  processType(AptObject referrer, AptType type)
		{
			UsageFinder uF = this;

			if (type == null)
				return ;
			AptClass c = type.getReferencedClass();
			if (c == null)
				return ;
			uF.processClass(referrer, c);
		}
		private void  processClass(AptObject referrer, AptClass cls)
		{
			// Both checks run, so a deprecated type inside a deprecated package produces two
			// messages.
			if (deprecatedTypes.Contains(cls.getQualifiedName()))
                message(referrer, messageText, null);
            if (cls.getPackage() != null && deprecatedPackages.Contains(cls.getPackage().getQualifiedName()))
                message(referrer, messageText, null);
		}
	}
}
