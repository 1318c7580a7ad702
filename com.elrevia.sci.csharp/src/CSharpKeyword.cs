/*
 * String constants for C# keywords, mostly predefined type names plus base, this, void, true and
 * false, and one dot token, so that reference text can be compared against a fixed spelling.
 * ThisAccessResolver.isThisKeyword compares against KW_THIS.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.sci.csharp
{
	[JavaInterface]
	public class CSharpKeyword
	{
		// base keyword
		public const String KW_BASE = "base";
		// this keyword
		public const String KW_THIS = "this";
		/// <summary>
		/// Matching against these constants with String.Equals is ordinal and case-sensitive, so
		/// "Int" never equals KW_INT.
		/// </summary>
		public const String KW_VOID = "void";
		public const String KW_TRUE = "true";
		public const String KW_FALSE = "false";
		public const String KW_BOOL = "bool";
		public const String KW_BYTE = "byte";
		public const String KW_CHAR = "char";
		public const String KW_DECIMAL = "decimal";
		public const String KW_DOUBLE = "double";
		public const String KW_FLOAT = "float";
		public const String KW_INT = "int";
		public const String KW_LONG = "long";
		public const String KW_OBJECT = "object";
		public const String KW_SBYTE = "sbyte";
		public const String KW_SHORT = "short";
		public const String KW_STRING = "string";
		public const String KW_UINT = "uint";
		public const String KW_ULONG = "ulong";
		public const String KW_USHORT = "ushort";
		/// <summary>
		/// TOKEN_DOT is punctuation rather than a keyword, kept here beside the keywords.
		/// </summary>
		public const String TOKEN_DOT = ".";
	}
}
