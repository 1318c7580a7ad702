/*
 * Gives a group of tuples as an array.
 */
namespace com.elrevia.velbero.dataflow.flowgraph
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ITupleSet
	{
		ITuple[] getTuples();
	}
}
