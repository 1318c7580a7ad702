/*
 * Names for the value-type codes of the dataflow domains (the AptDomainType numbering) as the value
 * table and the integral and floating domains read them.
 */
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	/// <summary>
	/// Each name takes its code straight from AptDomainType_Fields, so a value built with either
	/// class matches the other in a comparison or switch.
	/// </summary>
	public static class ValueType
	{
		public const int BAD = AptDomainType_Fields.BAD;
		/// <summary>
		/// UNKNOWN has the same code as BAD, so no comparison can tell an unknown type from a bad
		/// one.
		/// </summary>
		public const int UNKNOWN = AptDomainType_Fields.BAD;
		public const int I1 = AptDomainType_Fields.I1;
		public const int U1 = AptDomainType_Fields.U1;
		public const int I2 = AptDomainType_Fields.I2;
		public const int U2 = AptDomainType_Fields.U2;
		public const int I4 = AptDomainType_Fields.I4;
		public const int U4 = AptDomainType_Fields.U4;
		public const int I8 = AptDomainType_Fields.I8;
		public const int U8 = AptDomainType_Fields.U8;
		public const int CHAR = AptDomainType_Fields.CHAR;
		/// <summary>
		/// FLOAT_ and FloatTypeConstants.FLOAT are both F4, and the two DOUBLE names are both F8.
		/// </summary>
		public const int FLOAT_ = AptDomainType_Fields.F4;
		public const int DOUBLE = AptDomainType_Fields.F8;
		public const int BOOLEAN = AptDomainType_Fields.BOOLEAN;
		public const int OBJECT = AptDomainType_Fields.OBJECT;
		/// <summary>
		/// ARRAY stands for the ARRAY_OBJECT code.
		/// </summary>
		public const int ARRAY = AptDomainType_Fields.ARRAY_OBJECT;
		public const int STRING = AptDomainType_Fields.STRING;
		public const int VOID = AptDomainType_Fields.VOID;
		public const int NULLABLE = AptDomainType_Fields.NULLABLE;
	}

	/// <summary>
	/// Only the signed integral codes are named here; the unsigned ones are named only in
	/// ValueType.
	/// </summary>
	public static class IntegralTypeConstants
	{
		public const int INT8 = AptDomainType_Fields.I1;
		public const int INT16 = AptDomainType_Fields.I2;
		public const int INT32 = AptDomainType_Fields.I4;
		public const int INT64 = AptDomainType_Fields.I8;
	}

	public static class FloatTypeConstants
	{
		public const int FLOAT = AptDomainType_Fields.F4;
		public const int DOUBLE = AptDomainType_Fields.F8;
	}
}
