/*
 * Graph exposing its first basic block, its first tuple, its value table and its loops.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IControlFlowGraph
	{
		IBasicBlock getBasicBlockList();
		ITuple getTupleList();
		IValueTable getValueTable();
		IJavaLoop[] getLoops();
	}
}
