/*
 * Marks a value domain as a struct value; its only added member is a MemberwiseClone typed as
 * object.
 */
namespace com.elrevia.velbero.dataflow.values
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
	[JavaInterface]
	public interface AptStructDomain : AptValueDomain
	{
		object MemberwiseClone();
	}
}
