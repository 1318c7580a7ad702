/*
 * Names for the kind codes of built-in and composite types that AptTypeImpl is built from, and the
 * target languages its type names are spelled for; the kind values are those of AptObject.
 */
namespace com.elrevia.velbero.apt
{
	public static class Primitives
	{
		public const int BAD = AptObject.BAD_TYPE;
		public const int VOID = AptObject.VOID_TYPE;
		public const int BYTE = AptObject.BYTE_TYPE;
		public const int UBYTE = AptObject.UBYTE_TYPE;
		public const int SHORT = AptObject.SHORT_TYPE;
		public const int USHORT = AptObject.USHORT_TYPE;
		public const int CHAR = AptObject.CHAR_TYPE;
		public const int INT = AptObject.INT_TYPE;
		public const int UINT = AptObject.UINT_TYPE;
		public const int LONG = AptObject.LONG_TYPE;
		public const int ULONG = AptObject.ULONG_TYPE;
		public const int FLOAT = AptObject.FLOAT_TYPE;
		public const int DOUBLE = AptObject.DOUBLE_TYPE;
		public const int BOOLEAN = AptObject.BOOLEAN_TYPE;
		public const int DATE = AptObject.DATE_TYPE;
		public const int DECIMAL = AptObject.DECIMAL_TYPE;
		public const int NULL = AptObject.NULL_TYPE;
		public const int CLASS = AptObject.CLASS_TYPE;
		public const int STRUCT = AptObject.STRUCT_TYPE;
		public const int INTERFACE = AptObject.INTERFACE_TYPE;
		public const int ENUM = AptObject.ENUM_TYPE;
		public const int DELEGATE = AptObject.DELEGATE_TYPE;
		public const int EVENT = AptObject.EVENT_TYPE;
		public const int ARRAY = AptObject.ARRAY_TYPE;
		public const int POINTER = AptObject.POINTER_TYPE;
		public const int PACKAGE = AptObject.PACKAGE_TYPE;
	}

	/// <summary>
	/// Languages a type name is spelled for: the AptObject language bits, plus the Pascal and the two
	/// C++ dialects that have spellings of their own.
	/// </summary>
	public static class Language
	{
		public const int JAVA = AptObject.JAVA_LANGUAGE;
		public const int CSHARP = AptObject.CSHARP_LANGUAGE;
		public const int DELPHI = AptObject.DELPHI_LANGUAGE;
		public const int CPP = AptObject.CPP_LANGUAGE;
		public const int PASCAL = 64;
		public const int CPPBUILDER = 128;
		public const int CPPED = 256;
	}

	/// <summary>
	/// The expression kinds under the short names the expression implementations use, and the
	/// interceptor languages, which no front end here produces.
	/// </summary>
	public static class AptObject_Fields
	{
		public const int ASSIGNMENT = AptObject.ASSIGNMENT_EXPRESSION;
		public const int ASSIGN_MUL = AptObject.ASSIGNMENT_MUL_EXPRESSION;
		public const int ASSIGN_DIV = AptObject.ASSIGNMENT_DIV_EXPRESSION;
		public const int ASSIGN_MOD = AptObject.ASSIGNMENT_MOD_EXPRESSION;
		public const int ASSIGN_ADD = AptObject.ASSIGNMENT_ADD_EXPRESSION;
		public const int ASSIGN_SUB = AptObject.ASSIGNMENT_SUB_EXPRESSION;
		public const int ASSIGN_SHL = AptObject.ASSIGNMENT_SL_EXPRESSION;
		public const int ASSIGN_SHR = AptObject.ASSIGNMENT_SR_EXPRESSION;
		public const int ASSIGN_USHR = AptObject.ASSIGNMENT_BSR_EXPRESSION;
		public const int ASSIGN_BITWISE = AptObject.ASSIGNMENT_BAND_EXPRESSION;
		public const int ASSIGN_XOR = AptObject.ASSIGNMENT_BXOR_EXPRESSION;
		public const int ASSIGN_OR = AptObject.ASSIGNMENT_BOR_EXPRESSION;
		public const int PRE_INC = AptObject.PRE_INC_EXPRESSION;
		public const int PRE_DEC = AptObject.PRE_DEC_EXPRESSION;
		public const int POST_INC = AptObject.POST_INC_EXPRESSION;
		public const int POST_DEC = AptObject.POST_DEC_EXPRESSION;
		public const int METHOD_CALL = AptObject.METHOD_CALL_EXPRESSION;
		public const int USE = AptObject.OBJECT_CREATION_EXPRESSION;
		public const int INTERCEPTOR_C = 1024;
		public const int INTERCEPTOR_PAS = 2048;
		public const int INTERCEPTOR_RC = 4096;
		public const int INTERCEPTOR_RIDL = 8192;
		public const int INTERCEPTOR_SERIALIZER = 16384;
	}
}

namespace com.elrevia.velbero.apt
{
	/// <summary> The modifier bits of AptModifier under the name the value table reads. </summary>
	public static class AptModifiers
	{
		public const int STATIC = AptModifier.STATIC;
	}
}
