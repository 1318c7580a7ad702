/*
 * Boolean domain with one fixed value, returned by getValue. AptBooleanDomain.asConstant returns
 * this type.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBooleanDomain;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface AptBooleanConstant : AptBooleanDomain
	{
		bool getValue();
		object MemberwiseClone();
	}
}
