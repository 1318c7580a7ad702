/*
 * Control-flow graph that can also run local dataflow analysis over itself.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IControlFlowGraph;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IDataFlowGraph : IControlFlowGraph
	{
		void doLocalDataflowAnalysis();
	}
}
