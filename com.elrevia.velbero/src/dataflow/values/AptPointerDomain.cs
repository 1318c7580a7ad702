/*
 * Value domain for pointers. Adding an integral domain, incrementing or decrementing yields
 * another pointer domain, while subtracting two pointers yields an integral domain. getBase
 * returns a general value domain and getShift returns an integral domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	[JavaInterface]
	public interface AptPointerDomain : AptValueDomain
	{
		AptBooleanDomain doEQ(AptPointerDomain domain);
		
		AptBooleanDomain doNE(AptPointerDomain domain);
		
		AptPointerDomain doADD(AptIntegralDomain domain);
		
		AptIntegralDomain doSUB(AptPointerDomain domain);
		
		AptPointerDomain doDEC();
		
		AptPointerDomain doINC();
		
		AptIntegralDomain getShift();
		
		AptValueDomain getBase();
		
		object MemberwiseClone();
	}
}
