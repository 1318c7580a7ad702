using System;
using com.tormera.openapi.sci;
using com.elrevia.sci.csharp.resolution;

namespace com.elrevia.sci.csharp
{
	/// <summary>
	/// Decides what the keyword base refers to at a given scope: inside an instance method,
	/// accessor or constructor, a value of the direct base class of the enclosing class; an error
	/// elsewhere.
	/// </summary>
	public class BaseAccessResolver
	{
		public static bool isBase(SciReferenceExpression referenceExpression)
		{
			if (referenceExpression == null)
				return false;
			return CSharpKeyword.KW_BASE.Equals(referenceExpression.getReferenceText());
		}

		public static Resolution resolve(SciReferenceExpression referenceExpression, SciScope containingScope, SciSymTable symTable)
		{
			if (ThisAccessResolver.getContainigInstanceMethodAccessorOrConstructor(containingScope) == null)
				return new ResolutionError();
			SciClass thisDeclaration = ThisAccessResolver.getThisDeclarationFor(containingScope);
			if (thisDeclaration == null || !CSharpLanguage.isClass(thisDeclaration))
				return new ResolutionError();
			SciClass baseClass = CSharpLanguage.getBaseOf(thisDeclaration);
			if (baseClass == null)
				return new ResolutionError();
			return new ResolutionValue(FactoryResolvedType.newResolvedType(baseClass), baseClass);
		}
	}
}
