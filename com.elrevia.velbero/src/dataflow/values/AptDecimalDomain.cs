/*
 * Range domain for decimal values. Its minimum and maximum come back as long arrays, not single
 * numbers. Comparisons return a boolean domain, and arithmetic, negation, increment and decrement
 * return a new decimal domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	public interface AptDecimalDomain : AptValueDomain
	{
		long[] getMinValue();
		long[] getMaxValue();
		AptBooleanDomain doEQ(AptDecimalDomain domain);
		AptBooleanDomain doNE(AptDecimalDomain domain);
		AptBooleanDomain doLT(AptDecimalDomain domain);
		AptBooleanDomain doGT(AptDecimalDomain domain);
		AptBooleanDomain doLE(AptDecimalDomain domain);
		AptBooleanDomain doGE(AptDecimalDomain domain);
		AptDecimalDomain doADD(AptDecimalDomain domain);
		AptDecimalDomain doSUB(AptDecimalDomain domain);
		AptDecimalDomain doMUL(AptDecimalDomain domain);
		AptDecimalDomain doDIV(AptDecimalDomain domain);
		AptDecimalDomain doMOD(AptDecimalDomain domain);
		AptDecimalDomain doNEG();
		AptDecimalDomain doDEC();
		AptDecimalDomain doINC();
		object MemberwiseClone();
	}
}
