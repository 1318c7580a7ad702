/*
 * Value domain for methods that adds only a clone to AptValueDomain.
 */
namespace com.elrevia.velbero.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	public interface AptMethodDomain : AptValueDomain
	{
		object MemberwiseClone();
	}
}
