/*
 * Object domain for arrays whose long elements can be added and removed. Membership is tested with
 * doIN against an integral domain, and two array domains combine by add, subtract and multiply.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;")]
	public interface AptArrayDomain : AptObjectDomain
	{
		void addElement(long val);
		void removeElement(long val);
		AptBooleanDomain doIN(AptIntegralDomain op);
		AptArrayDomain doADD(AptArrayDomain domain);
		AptArrayDomain doSUB(AptArrayDomain domain);
		AptArrayDomain doMUL(AptArrayDomain domain);
		object MemberwiseClone();
	}
}
