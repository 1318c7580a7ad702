/*
 * Runs dataflow analysis over one method with an array of FSA objects.
 */
namespace com.elrevia.velbero.dataflow
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface DataflowAnalyzer
	{
		void analyze(com.elrevia.velbero.apt.AptMethod method, com.elrevia.velbero.dataflow.fsa.FSA[] fsa);
	}
}
