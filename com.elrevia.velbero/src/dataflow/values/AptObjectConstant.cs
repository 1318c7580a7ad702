/*
 * An object domain that also exposes one plain object through getValue, alongside every
 * AptObjectDomain operation.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;")]
	[JavaInterface]
	public interface AptObjectConstant : AptObjectDomain
	{
		object getValue();
		
		object MemberwiseClone();
	}
}
