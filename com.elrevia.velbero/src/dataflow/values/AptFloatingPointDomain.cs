/*
 * Floating-point range domain: low and high values, the type's own minimum and maximum, and state
 * flags for positive infinity, negative infinity and NaN in both may-be and contains forms, plus a
 * zero flag. Comparisons return a boolean domain; arithmetic, including POW, returns a new
 * floating-point domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	public interface AptFloatingPointDomain : AptValueDomain
	{
		double minTypeValue();
		double maxTypeValue();
		double getLowValue();
		double getHighValue();
		bool mayBePositiveInfinity();
		bool mayBeNegativeInfinity();
		bool mayBeNaN();
		bool containsPositiveInfinity();
		bool containsNegativeInfinity();
		bool containsNaN();
		bool containsZero();
		int getStateMask();
		AptBooleanDomain doEQ(AptFloatingPointDomain domain);
		AptBooleanDomain doNE(AptFloatingPointDomain domain);
		AptBooleanDomain doLT(AptFloatingPointDomain domain);
		AptBooleanDomain doGT(AptFloatingPointDomain domain);
		AptBooleanDomain doLE(AptFloatingPointDomain domain);
		AptBooleanDomain doGE(AptFloatingPointDomain domain);
		AptFloatingPointDomain doADD(AptFloatingPointDomain domain);
		AptFloatingPointDomain doSUB(AptFloatingPointDomain domain);
		AptFloatingPointDomain doMUL(AptFloatingPointDomain domain);
		AptFloatingPointDomain doPOW(AptFloatingPointDomain domain);
		AptFloatingPointDomain doDIV(AptFloatingPointDomain domain);
		AptFloatingPointDomain doMOD(AptFloatingPointDomain domain);
		AptFloatingPointDomain doNEG();
		AptFloatingPointDomain doDEC();
		AptFloatingPointDomain doINC();
		object MemberwiseClone();
	}

	/// <summary>
	/// Bits 1, 2 and 4 are the may-be flags and 8, 16 and 32 the matching contains flags, each
	/// contains flag being its may-be flag shifted left by 3; CONTAINS_ZERO is 64. For example,
	/// MAY_BE_NAN | CONTAINS_NAN = 4 | 32 = 36.
	/// </summary>
	public static class AptFloatingPointDomain_Fields
	{
		public const int MAY_BE_POSITIVE_INFINITY = 1;
		public const int MAY_BE_NEGATIVE_INFINITY = 2;
		public const int MAY_BE_NAN = 4;
		public const int CONTAINS_POSITIVE_INFINITY = 8;
		public const int CONTAINS_NEGATIVE_INFINITY = 16;
		public const int CONTAINS_NAN = 32;
		public const int CONTAINS_ZERO = 64;
	}
}
