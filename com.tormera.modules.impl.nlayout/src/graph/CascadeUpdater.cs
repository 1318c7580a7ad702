using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges;

namespace com.tormera.modules.impl.nlayout.graph
{
	/// <summary>
	/// Carries a change of vertices or edges on to the edges attached to them, and reports every
	/// element it touched.
	/// </summary>
	public abstract class CascadeUpdater
	{
		/// <summary>
		/// The vertex has moved or changed size: the edges at it get their ends recomputed. The
		/// result holds the vertex and those edges.
		/// </summary>
		public static GraphSubset cascadeEdgeUpdate(Graph graph, Vertex vertex)
		{
			if (graph == null || vertex == null)
			{
				return null;
			}
			GraphSubset updated = new GraphSubsetImpl();
			updated.addTo(vertex, GraphSubset.VERTEX_CASE);
			java.util.Iterator edges = graph.getIncidentSimpleEdges(vertex.getId()).iterator();
			while (edges.hasNext())
			{
				updated.replenish(cascadeEdgeUpdate(graph, (SimpleEdge) edges.next()));
			}
			edges = graph.getIncidentSemiEdges(vertex.getId()).iterator();
			while (edges.hasNext())
			{
				Edge semiEdge = (Edge) edges.next();
				semiEdge.updateEnds();
				updated.addTo(semiEdge, GraphSubset.SEMI_EDGE_CASE);
			}
			return updated;
		}

		/// <summary>
		/// The edge's ends are recomputed; the semi edges that hang on it follow. The result holds
		/// the edge and those semi edges.
		/// </summary>
		public static GraphSubset cascadeEdgeUpdate(Graph graph, SimpleEdge edge)
		{
			if (graph == null || edge == null)
			{
				return null;
			}
			GraphSubset updated = new GraphSubsetImpl();
			((Edge) edge).updateEnds();
			updated.addTo(edge, GraphSubset.SIMPLE_EDGE_CASE);
			updated.addAllTo(graph.getIncidentSemiEdges(edge.getId()), GraphSubset.SEMI_EDGE_CASE);
			return updated;
		}

		/// <summary>
		/// The vertices have all moved by the shift: an edge between two of them moves by the same
		/// shift, any other edge at them gets its ends recomputed.
		/// </summary>
		public static GraphSubset cascadeEdgeUpdate(GraphImpl graph, SemiedgesKeeper semiEdgesKeeper, java.util.ArrayList movedVertices, java.awt.Point shift, java.util.ArrayList simpleEdges, java.util.ArrayList semiEdges)
		{
			GraphSubset updated = new GraphSubsetImpl();
			updated.addAllTo(movedVertices, GraphSubset.VERTEX_CASE);
			for (int i = 0; i < simpleEdges.size(); i++)
			{
				SimpleEdge edge = (SimpleEdge) simpleEdges.get(i);
				if (edge == null || updated.contains(edge.getId(), GraphSubset.SIMPLE_EDGE_CASE))
				{
					continue;
				}
				if (movedVertices.contains(edge.getStartVertex()) && movedVertices.contains(edge.getEndVertex()))
				{
					edge.applyParallelTranslation(shift);
				}
				else
				{
					((Edge) edge).updateEnds();
				}
				updated.addTo(edge, GraphSubset.SIMPLE_EDGE_CASE);
				updated.addAllTo(semiEdgesKeeper.getIncidentSemiEdge(edge.getId()), GraphSubset.SEMI_EDGE_CASE);
			}
			for (int i = 0; i < semiEdges.size(); i++)
			{
				Edge semiEdge = (Edge) semiEdges.get(i);
				if (semiEdge == null || updated.contains(semiEdge.getId(), GraphSubset.SEMI_EDGE_CASE))
				{
					continue;
				}
				semiEdge.updateEnds();
				updated.addTo(semiEdge, GraphSubset.SEMI_EDGE_CASE);
			}
			return updated;
		}
	}
}
