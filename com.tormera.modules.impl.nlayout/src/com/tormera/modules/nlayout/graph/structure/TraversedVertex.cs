/*
 * Declares a traversed graph element that exposes its underlying Vertex.
 */
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedVertex : TraversedGraphElement
	{
		com.tormera.modules.nlayout.graph.Vertex getVertex();
	}
}
