/*
 * Abstract boolean value tracked by may-be and contains flags for true and false. Each logic and
 * comparison operation returns a new boolean domain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	public interface AptBooleanDomain : AptValueDomain
	{
		bool mayBeTrue();
		bool mayBeFalse();
		bool containsTrue();
		bool containsFalse();
		AptBooleanConstant asConstant();
		int getMask();
		AptBooleanDomain doEQ(AptBooleanDomain domain);
		AptBooleanDomain doNE(AptBooleanDomain domain);
		AptBooleanDomain doAND(AptBooleanDomain domain);
		AptBooleanDomain doOR(AptBooleanDomain domain);
		AptBooleanDomain doXOR(AptBooleanDomain domain);
		AptBooleanDomain doNOT();
		object MemberwiseClone();
	}

	/// <summary>
	/// Distinct powers of two that combine with bitwise OR into one int; for example, MAY_BE_TRUE |
	/// CONTAINS_FALSE is 1 | 8 = 9.
	/// </summary>
	public static class AptBooleanDomain_Fields
	{
		public const int MAY_BE_TRUE = 1;
		public const int MAY_BE_FALSE = 2;
		public const int CONTAINS_TRUE = 4;
		public const int CONTAINS_FALSE = 8;
	}
}
