/*
 * Stands for the void type, which is the result of calling a method that returns nothing. It
 * reports the qualified name System.Void, names no element, converts to nothing, and is no class,
 * struct, value, numeric, delegate or abstract type.
 */
using System;
using com.tormera.openapi.sci;

namespace com.elrevia.sci.csharp.resolution
{
	/// <summary>
	/// The void type: the type of a call to a method that returns nothing. It names no class, so it
	/// converts to nothing and has no members.
	/// </summary>
	public class ResolvedTypeVoid : ResolvedTypeBase
	{
		public const String NAME = "void";

		public ResolvedTypeVoid() : base(ResolvedTypeClassification_Fields.VOID)
		{
		}

		public override bool isTheSame(String qualifiedName)
		{
			// The comparison uses the qualified name, so passing NAME ("void") gives false.
			return "System.Void".Equals(qualifiedName);
		}

		public override String getQn()
		{
			return "System.Void";
		}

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
			// ArgumentType's value-mode check relies on this, so a void argument fails it unless
			// the parameter is a type parameter.
			return false;
		}

		public override bool isTheSame(SciType t)
		{
			return t != null && t.isVoid();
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

		public override SciType newExpressionType(SciExpression owner, SciScope scope, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			return typeFactory.newVoidType(scope);
		}

		public override SciType newVariableType(SciVariable owner, SciTypeFactory typeFactory, SciSymTable symTable)
		{
			// Void has no variable form, so callers get null here.
			return null;
		}
	}
}
