/*
 * Basic block linked to its predecessors, its successors and the next block in list order. It
 * spans a first and a last tuple and carries a reachability mark.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IBasicBlock
	{
		IBasicBlock[] getSuccessors();
		IBasicBlock[] getPredecessors();
		ITuple getFirstTuple();
		ITuple getLastTuple();
		void setAsReachable();
		bool isReachable();
		IBasicBlock getNext();
		IControlFlowGraph getCFG();
		com.elrevia.velbero.apt.AptObject getFirstAST();
	}
}
