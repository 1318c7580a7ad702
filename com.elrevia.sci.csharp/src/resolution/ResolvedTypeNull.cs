/*
 * Represents the type of the null literal. It has no qualified name and no referenced element, and
 * it is not numeric, a value type or any kind of class. It counts as implicitly convertible to
 * every target and is the same only as a SciType that reports isNull.
 */
using System;
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;

namespace com.elrevia.sci.csharp.resolution
{
	public class ResolvedTypeNull:ResolvedTypeBase
	{
		public ResolvedTypeNull():base(3)
		{
		}

		public override bool isTheSame(String qualifiedName)
		{
			return false;
		}

		public override String getQn()
		{
			return null;
		}

		public const String NAME = "null";

		public override String getName()
		{
			return NAME;
		}

		public override bool isClassOrInterfaceType()
		{
			return false;
		}

		public override bool isObject()
		{
			return false;
		}

		public override SciElement getReferencedElement()
		{
			return null;
		}

		public override bool isImplicitConversionExist(SciType typeConvertTo, SciSymTable symTable)
		{
			//null is an object: 'typed null'
			return true;
		}

		/// <summary>
		/// t must not be null, since isNull is called on it directly.
		/// </summary>
		public override bool isTheSame(SciType t)
		{
			return t.isNull();
		}

		public override bool isDelegateType()
		{
			return false;
		}

		public override bool isClassType()
		{
			return false;
		}

		public override bool isAbstract()
		{
			return false;
		}

		public override bool isClassOrStruct()
		{
			return false;
		}

		public override bool isValueType()
		{
			return false;
		}

		public override bool isNumericType()
		{
			return false;
		}

		/// <summary>
		/// No element backs the null type, so neither an expression type nor a variable type is
		/// built.
		/// </summary>
		public override SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			return null;
		}

		public override SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			return null;
		}
	}
}
