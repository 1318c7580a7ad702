/*
 * An Edge between two Vertex objects, with typed getStartVertex and getEndVertex, a hierarchical
 * flag matching EdgeInfo's getHierarchical and setHierarchical, and updateAllIncidentSemiEdges.
 */
using System;
using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
using Vertex = com.tormera.modules.nlayout.graph.Vertex;

namespace com.tormera.modules.nlayout.graph
{
	public interface SimpleEdge : com.tormera.modules.nlayout.graph.Edge, com.tormera.modules.nlayout.graph.GraphElement
	{
		Vertex getStartVertex();
		Vertex getEndVertex();
		bool isHierarchical();
		void setHierarchical(bool isHierarchical);
		void updateAllIncidentSemiEdges();
	}
}
