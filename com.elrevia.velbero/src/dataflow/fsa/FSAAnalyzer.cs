/*
 * Receives the FSA state recorded for a syntax-tree object.
 */
namespace com.elrevia.velbero.dataflow.fsa
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface FSAAnalyzer
	{
		void noteResult(com.elrevia.velbero.apt.AptObject obj, FSAState s);
	}
}
