/*
 * Collects VertexInfo and EdgeInfo records and lets callers iterate them, test each kind for
 * emptiness or check for an element's id; getNativeVertices takes a Graph and returns an
 * ArrayList.
 */
using System;

namespace com.tormera.modules.nlayout.graph.info
{
	public interface InfoStore
	{
		void addVertexInfo(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo);
		void addEdgeInfo(com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo);
		java.util.Iterator getVerticesInfos();
		java.util.Iterator getEdgesInfos();
		bool thereIsNoEdgeInfo();
		bool thereIsNoVertexInfo();
		bool containsInfoForVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		bool containsInfoForEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		java.util.ArrayList getNativeVertices(com.tormera.modules.nlayout.graph.Graph graph);
	}
}
