namespace com.tormera.modules.nlayout.graph.structure
{
	/// <summary>
	/// The elements of a graph traversal, in the order they were visited.
	/// </summary>
	public interface Traverse
	{
		void attachGraphElementToProcess(TraversedGraphElement graphElement);
		java.util.Iterator iterator();
	}
}
