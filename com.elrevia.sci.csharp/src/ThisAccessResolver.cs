/*
 * Resolves the C# this keyword. isThis checks whether a reference expression's text is exactly
 * "this". resolve first requires a non-static method, accessor or constructor as the immediately
 * enclosing element, then the immediately enclosing class declaration. Inside a class it yields a
 * ResolutionValue of that class's type; inside a struct it yields a ResolutionVariable. Every
 * other case yields a ResolutionError. The two lookup helpers each delegate to Resolver.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp
{
	// Imports:
	using com.tormera.openapi.sci;
	public class ThisAccessResolver
	{
		public static bool isThis(SciReferenceExpression referenceExpression)
		{
			if (referenceExpression == null)
				return false;
			// A null reference text also gives false, since "this".Equals(null) is false.
			return isThisKeyword(referenceExpression.getReferenceText());
		}
		public static bool isThisKeyword(String referenceText)
		{
			return CSharpKeyword.KW_THIS.Equals(referenceText);
		}
		public static com.elrevia.sci.csharp.resolution.Resolution resolve(SciScope containingScope)
		{
			// A static member, or any enclosing element that is not a method, accessor or
			// constructor, leads to an error before the class is looked up.
			SciElement declaringElement = getContainigInstanceMethodAccessorOrConstructor(containingScope);
			if (declaringElement == null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			
			SciClass thisDeclaration = getThisDeclarationFor(containingScope);
			if (thisDeclaration== null)
				return new com.elrevia.sci.csharp.resolution.ResolutionError();
			// Methods and accessors resolve this in a class to a value of the class type. In a
			// struct they resolve it to a variable, passing the struct declaration as both
			// arguments.
			if (CSharpLanguage.isMethod(declaringElement) || 
				CSharpLanguage.isAccessor(declaringElement))
			{
				if (CSharpLanguage.isClass(thisDeclaration) )
					return new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(thisDeclaration),thisDeclaration);
			}
			if (CSharpLanguage.isMethod(declaringElement) || 
				CSharpLanguage.isAccessor(declaringElement))
			{
				if (CSharpLanguage.isStruct(thisDeclaration) )
					return new com.elrevia.sci.csharp.resolution.ResolutionVariable(thisDeclaration,thisDeclaration);
			}
			// Constructors split the same way as methods: a class gives ResolutionValue and a
			// struct gives ResolutionVariable.
			if (CSharpLanguage.isConstructor(declaringElement))
			{
				if (CSharpLanguage.isClass(thisDeclaration))
				{
					return new com.elrevia.sci.csharp.resolution.ResolutionValue(com.elrevia.sci.csharp.resolution.FactoryResolvedType.newResolvedType(thisDeclaration),thisDeclaration);
				}
			}
			if (CSharpLanguage.isConstructor(declaringElement))
			{
				if (CSharpLanguage.isStruct(thisDeclaration) )
					return new com.elrevia.sci.csharp.resolution.ResolutionVariable(thisDeclaration,thisDeclaration);
			}
			// Reached when CSharpLanguage reports the enclosing declaration as neither a class nor
			// a struct.
			return new com.elrevia.sci.csharp.resolution.ResolutionError();
		}
		public static SciElement getContainigInstanceMethodAccessorOrConstructor(SciScope scope)
		{
			com.tormera.openapi.sci.SciElement vCurrentScope = Resolver.getImmediatelyEnclosingElementOf(scope);
			// Only the single element returned by Resolver is tested; this method walks no further
			// outward.
			if (CSharpLanguage.isMethodOrConstructor(vCurrentScope) || CSharpLanguage.isAccessor(vCurrentScope))
			{
				if (!CSharpLanguage.isStatic(vCurrentScope))
					return vCurrentScope;
			}
			return null;
		}
		public static SciClass getThisDeclarationFor(SciScope scope)
		{
			return Resolver.getImmediatelyEnclosingClassOf(scope);
		}
		// Dummy methods to make vjc happy
		public virtual Object MemberwiseClone()
		{
			// The result of ObjectImpl.clone is not used; the object returned is the shallow copy
			// from Object.MemberwiseClone.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		public ThisAccessResolver() {} // Constructor stub
	}
}
