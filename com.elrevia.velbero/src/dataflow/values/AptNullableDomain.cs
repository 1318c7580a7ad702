/*
 * Extends the object domain with the operators of a nullable value. Binary operations take a
 * second AptNullableDomain and unary ones take none, while equality comes from AptObjectDomain as
 * doEQ and doNE. Comparisons yield an AptBooleanDomain, but arithmetic, bitwise, shift and logical
 * operations yield only the general AptValueDomain, so callers narrow each result with the is and
 * as methods of AptValueDomain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;")]
	[JavaInterface]
	public interface AptNullableDomain : AptObjectDomain
	{
		/// <summary>
		/// Returns a general AptValueDomain, unlike the three typed nullableAs accessors that
		/// follow it.
		/// </summary>
		AptValueDomain getValueDomain();
		
		AptIntegralDomain nullableAsIntegral();
		
		AptFloatingPointDomain nullableAsFloatingPoint();
		
		AptBooleanDomain nullableAsBoolean();
		
		AptBooleanDomain doLT(AptNullableDomain domain);
		
		AptBooleanDomain doGT(AptNullableDomain domain);
		
		AptBooleanDomain doLE(AptNullableDomain domain);
		
		AptBooleanDomain doGE(AptNullableDomain domain);
		
		/// <summary>
		/// Results from here on are typed only as AptValueDomain, so a caller must test the kind of
		/// each result before narrowing it.
		/// </summary>
		AptValueDomain doADD(AptNullableDomain domain);
		
		AptValueDomain doSUB(AptNullableDomain domain);
		
		AptValueDomain doMUL(AptNullableDomain domain);
		
		AptValueDomain doDIV(AptNullableDomain domain);
		
		AptValueDomain doMOD(AptNullableDomain domain);
		
		AptValueDomain doBAND(AptNullableDomain domain);
		
		AptValueDomain doBOR(AptNullableDomain domain);
		
		AptValueDomain doBXOR(AptNullableDomain domain);
		
		AptValueDomain doShiftLeft(AptNullableDomain domain);
		
		AptValueDomain doShiftRight(AptNullableDomain domain);
		
		AptValueDomain doUnsignedShiftRight(AptNullableDomain domain);
		
		AptValueDomain doNEG();
		
		AptValueDomain doCOM();
		
		AptValueDomain doDEC();
		
		AptValueDomain doINC();
		
		AptValueDomain doAND(AptNullableDomain domain);
		
		AptValueDomain doOR(AptNullableDomain domain);
		
		AptValueDomain doXOR(AptNullableDomain domain);
		
		AptValueDomain doNOT();
	}
}
