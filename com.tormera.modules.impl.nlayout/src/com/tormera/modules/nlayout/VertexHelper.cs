/*
 * Declares how a Vertex is created in a parent Graph from a VertexInfo and how its location
 * parameters are scanned from such a record. Both take overlap-avoidance flags, and a query
 * reports whether the last element was updated.
 */
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout
{
	public interface VertexHelper
	{
		Vertex createVertexFromInfo(Graph parentGraph, VertexInfo vertexInfo, bool avoidOverlapping, bool placeNullPositionedVertexWithoutOverlapping);
		Vertex scanVertexLocationParametersFromInfo(Graph parentGraph, VertexInfo vertexInfo, bool avoidOverlapping);
		bool lastElementWasUpdated();
	}
}
