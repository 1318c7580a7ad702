/*
 * Abstract base for rules that react to classes deriving from one of a set of required classes. On
 * the first visit, the subclass supplies the required classes, and they are cached for all later
 * visits. Each visited class that has a required class among its ancestors is handed to
 * checkProviderClass. The remaining methods are helpers for subclasses to test ancestry, thrown
 * exceptions, constructors and method names.
 */
using System;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	public abstract class RequiresFinder
		: AuditRuleImpl
	{
		/// <summary>
		/// Null until the first visitClass call, then reused for every later class.
		/// </summary>
		public AptClass[] requiredClasses;
	
		public RequiresFinder()
			: base(4)
		{
		}
	
		public override void visitClass(AptClass decl)
		{
			if (requiredClasses == null)
				requiredClasses = getRequiredClasses();
				
			for (int i = 0; i < requiredClasses.Length; i++)
				if (checkRequiredClass(decl, requiredClasses[i], false))
				    checkProviderClass(decl, requiredClasses[i]);
		}
		
		public abstract void checkProviderClass(AptClass type, AptClass requiredClass);
		public virtual bool checkRequiredClass(AptClass decl, AptClass requiredClass)
		{
			return checkRequiredClass(decl, requiredClass, true);
		}
		
		/// <summary>
		/// Walks getAncestors recursively with self-matching on. A class therefore matches when it
		/// equals requiredClass or any ancestor at any depth does; null on either side yields
		/// false.
		/// </summary>
		public virtual bool checkRequiredClass(AptClass decl, AptClass requiredClass, bool checkSelfClass)
		{
			if (decl == null || requiredClass == null)
				return false;
			
			if (checkSelfClass && requiredClass.Equals(decl))
				return true;

			AptClass[] supers = decl.getAncestors();
			for (int i = 0; i < supers.Length; i++)
				if (checkRequiredClass(supers[i], requiredClass, true))
					return true;
		
			return false;
		}
		
		public virtual bool checkThrowsException(AptMethod method, AptClass exceptionClass)
		{
			AptClass[] exceptions = method.getExceptions();
			// Uses the two-argument overload, so a thrown class matches when it is exceptionClass
			// itself or derives from it.
			for (int i = 0; i < exceptions.Length; i++)
				if (checkRequiredClass(exceptions[i], exceptionClass))
					return true;
			return false;
		}

		public virtual bool checkConstructor(AptClass decl)
		{
			AptMethod[] constructors = decl.getConstructors();
			for (int i = 0; i < constructors.Length; i++)
			{
				// True only for a constructor that is public and takes no parameters.
				if (constructors[i].isPublic() && constructors[i].getParameters().Length == 0)
				{
				    return true;
				}
			}
			return false;
		}
	
		public virtual bool isFinalizeMethod(AptMethod method)
		{
			return method.getParameters().Length == 0 && "finalize".Equals((Object) method.getName()) ? true : false;
		}

		public abstract AptClass [] getRequiredClasses();

		public virtual bool matchMethod(AptMethod method, String methodName)
		{
			// Prefix match with ordinal comparison; for example, methodName "get" matches
			// getValue. equalsMethod requires the full name.
			return method.getName().StartsWith(methodName, StringComparison.Ordinal);
		}
		
		public virtual bool equalsMethod(AptMethod method, String methodName)
		{
			return method.getName().Equals(methodName);
		}
	}

}
