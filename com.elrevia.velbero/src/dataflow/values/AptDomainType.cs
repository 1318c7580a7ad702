/*
 * Integer codes for value-domain types. The interface itself has no members, so it serves only as
 * the name the constants hang on.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface AptDomainType
	{
	}

	/// <summary>
	/// BAD is 0 and real types run 1 to 21. FLOAT and DOUBLE equal F4 and F8 (10 and 11), so a
	/// switch cannot use an alias and its original as separate case labels.
	/// </summary>
	public static class AptDomainType_Fields
	{
		public const int BAD = 0;
		public const int I1 = 1;
		public const int U1 = 2;
		public const int I2 = 3;
		public const int U2 = 4;
		public const int I4 = 5;
		public const int U4 = 6;
		public const int I8 = 7;
		public const int U8 = 8;
		public const int CHAR = 9;
		public const int F4 = 10;
		public const int F8 = 11;
		public const int D16 = 12;
		public const int BOOLEAN = 13;
		public const int OBJECT = 14;
		public const int ARRAY_OBJECT = 15;
		public const int STRING = 16;
		public const int VOID = 17;
		public const int METHOD = 18;
		public const int STRUCT = 19;
		public const int POINTER = 20;
		public const int NULLABLE = 21;
		public const int FLOAT = 10;
		public const int DOUBLE = 11;
	}
}
