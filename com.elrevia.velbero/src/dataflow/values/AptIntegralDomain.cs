/*
 * Integer range domain: low and high values, zero and one bit masks, the type's minimum, maximum,
 * value mask and bit size, and an out-of-bounds state. Comparisons return a boolean domain.
 * Arithmetic, bitwise, shift, negation, complement, increment and decrement each return a new
 * integral domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	public interface AptIntegralDomain : AptValueDomain
	{
		int getOutOfBounds();
		long getLowValue();
		long getHighValue();
		long getZeroBitMask();
		long getOnesBitMask();
		long minTypeValue();
		long maxTypeValue();
		long typeValueMask();
		int bitSize();
		AptBooleanDomain doEQ(AptIntegralDomain domain);
		AptBooleanDomain doNE(AptIntegralDomain domain);
		AptBooleanDomain doLT(AptIntegralDomain domain);
		AptBooleanDomain doGT(AptIntegralDomain domain);
		AptBooleanDomain doLE(AptIntegralDomain domain);
		AptBooleanDomain doGE(AptIntegralDomain domain);
		AptIntegralDomain doADD(AptIntegralDomain domain);
		AptIntegralDomain doSUB(AptIntegralDomain domain);
		AptIntegralDomain doMUL(AptIntegralDomain domain);
		AptIntegralDomain doDIV(AptIntegralDomain domain);
		AptIntegralDomain doMOD(AptIntegralDomain domain);
		AptIntegralDomain doBAND(AptIntegralDomain domain);
		AptIntegralDomain doBOR(AptIntegralDomain domain);
		AptIntegralDomain doBXOR(AptIntegralDomain domain);
		AptIntegralDomain doShiftLeft(AptIntegralDomain domain);
		AptIntegralDomain doShiftRight(AptIntegralDomain domain);
		AptIntegralDomain doUnsignedShiftRight(AptIntegralDomain domain);
		AptIntegralDomain doNEG();
		AptIntegralDomain doCOM();
		AptIntegralDomain doDEC();
		AptIntegralDomain doINC();
		object MemberwiseClone();
	}

	/// <summary>
	/// Out-of-bounds states are the values 0, 1 and 2, with NOT_OUT_OF_BOUNDS (0) declared between
	/// IS_OUT_OF_BOUNDS (1) and MAY_BE_OUT_OF_BOUNDS (2).
	/// </summary>
	public static class AptIntegralDomain_Fields
	{
		public const int IS_OUT_OF_BOUNDS = 1;
		public const int NOT_OUT_OF_BOUNDS = 0;
		public const int MAY_BE_OUT_OF_BOUNDS = 2;
	}
}
