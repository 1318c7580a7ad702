/*
 * Loop in the graph, reporting entry reachability, whether it runs forever, zero times or once,
 * and its nested loops.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IJavaLoop
	{
		bool entryIsReachable();
		bool isForeverLoop();
		bool isZeroIterationsLoop();
		bool isExecuteOnceLoop();
		IJavaLoop[] subLoops();
		com.elrevia.velbero.apt.AptStatement stmt();
		void check();
		string printBrief();
	}
}
