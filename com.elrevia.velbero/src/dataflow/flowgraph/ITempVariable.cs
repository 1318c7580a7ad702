/*
 * Temporary variable that records the tuple it comes from.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVar;")]
	public interface ITempVariable : IVar
	{
		ITuple sourceTuple();
	}
}
