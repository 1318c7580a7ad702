/*
 * Defines a resolved C# type as used during name resolution. It offers kind predicates: delegate,
 * class, class or struct, abstract, value and numeric. It also offers implicit-conversion and
 * delegate-compatibility checks, inner-class and per-project member lookup, unary and binary
 * numeric promotion, and conversion back to a SciType through a caller-supplied SciTypeFactory and
 * SciSymTable. ResolvedTypeClassification_Fields holds the integer codes for the kinds of resolved
 * type.
 */
using System;
using System.Collections;
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp.resolution
{
	// Imports:
	using com.elrevia.sci.csharp;
	using com.tormera.openapi.sci;
	using com.tormera.openapi.sci.@enum;
	/// <summary>
	/// The four codes are distinct compile-time ints from 0 to 3, so a stored code can be compared
	/// directly with them.
	/// </summary>
	public class ResolvedTypeClassification_Fields
	{
		public const int RAW_TYPE = 0;
		public const int VOID = 1;
		public const int ARRAY = 2;
		public const int NULL = 3;
	}

	[JavaInterface]
	public interface IResolvedType
	{
		bool isDelegateType();
		bool isClassType();
		bool isAbstract();
		bool isClassOrStruct();
		bool isValueType();
		bool isNumericType();
		bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable);
		bool isImplicitConversionExist(IResolvedType typeConvertTo, SciSymTable symTable);
		bool isImplicitConversionExistFrom(SciType typeConvertTo, SciSymTable symTable);
		bool isTheSame(SciType t);
		bool isCompatibleToDelegate(IResolvedType delegateTypeCompatibleTo);
		bool isMethodCompatibleToThisDelegate(SciOperation method);
		SciElement getReferencedElement();
		java.util.ArrayList GetTypesForMemberLookup(SciProject sciProject, bool declaredInTypeOnly);
		//instance methods
		Resolution getAccessibleInnerClass(String memberName, SciScope scope, SciSymTable symTable);
		String getName();
		IResolvedType DoUnaryNumericPromotion(bool unaryMinus, SciProject sciProject, SciScope scopeFrom);
		IResolvedType DoBinaryNumericPromotion(IResolvedType secondType, SciProject sciProject, SciScope scopeFrom);
		/// <summary>
		/// Both conversions take the factory and symbol table per call rather than holding them, so
		/// the caller decides which implementations build the SciType.
		/// </summary>
		SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable);
		SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable);		
	}
}
