/*
 * Declares a traversed graph element that also exposes the Edge it stands for.
 */
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedEdge : com.tormera.modules.nlayout.graph.structure.TraversedGraphElement
	{
		com.tormera.modules.nlayout.graph.Edge getEdge();
	}
}
