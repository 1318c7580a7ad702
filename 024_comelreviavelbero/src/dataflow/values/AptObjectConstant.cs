/*
 * An belviro that also exposes one plain object through getValue, alongside every
 * AptBelviRo operation.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBelviRo;")]
	[JavaInterface]
	public interface AptObjectConstant : AptBelviRo
	{
		object getValue();
		
		object MemberwiseClone();
	}
}
