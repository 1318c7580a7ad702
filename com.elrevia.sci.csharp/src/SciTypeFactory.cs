/*
 * Declares a factory that builds SciType values for expressions and variables. Each is built
 * either from a referenced element or from an existing type. Arrays are built either from a base
 * element type with its non-array reference text and a dimensions string, or from an existing
 * array type. A void type is built for a scope. IResolvedType.newExpressionType and
 * newVariableType receive this factory.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp
{
	// Imports:
	using com.tormera.openapi.sci;
	[JavaInterface]
	public interface SciTypeFactory
	{
		SciType newExpressionType(SciExpression expression, SciScope scope, SciElement referencedElement);
		SciType newExpressionType(SciExpression expression, SciScope scope, SciType t);
		SciType newExpressionTypeArray(SciExpression expression, 
			SciScope scope, SciType baseElementType, String nonArrayTypeReferenceText, String dimensions);
		SciType newExpressionTypeArray(SciExpression expression, SciType arraySciType);
		SciType newVariableType(SciVariable variable, SciElement referencedElement);
		SciType newVariableTypeArray(SciVariable variable, 
			SciType baseElementType, String nonArrayTypeReferenceText, String dimensions);
		SciType newVariableTypeArray(SciVariable variable, SciType arraySciType);
		SciType newVoidType(SciScope containingScope);
	}
}
