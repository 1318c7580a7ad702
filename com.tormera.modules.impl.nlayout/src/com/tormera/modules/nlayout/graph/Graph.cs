/*
 * Declares the layout graph: a container of vertices and of simple, semi and super edges that is
 * itself a Vertex and a GraphElement, so a Graph can be added as a vertex of another graph and has
 * its own position, size and parent. Elements are added, looked up, counted and deleted by
 * GraphElementId, and queries return untyped ArrayList or Iterator collections whose elements come
 * back as object and must be cast. moveWithSuccessors, orderEdges and positionLabels return a
 * GraphSubset. GraphListener objects are registered with addGraphListener, and fireContentChanged
 * is declared beside it.
 */
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using java.awt;
using java.io;
using java.util;

namespace com.tormera.modules.nlayout.graph
{
	public interface Graph : com.tormera.modules.nlayout.graph.Vertex, com.tormera.modules.nlayout.graph.GraphElement
	{
		bool addVertex(com.tormera.modules.nlayout.graph.Vertex vertex);
		/// <summary>
		/// addDummyVertex and addDummyEdge take the same types as addVertex and addEdge; each add
		/// method reports through a bool result.
		/// </summary>
		bool addDummyVertex(com.tormera.modules.nlayout.graph.Vertex vertex);
		/// <summary>
		/// Takes the ids of the edge and its start and end vertices plus a body list, the same
		/// parameter shape as GraphElementFactory.createEdgeInfo; the next overload takes a ready
		/// SimpleEdge instead.
		/// </summary>
		bool addSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId, com.tormera.modules.nlayout.identification.GraphElementId startVertexId, com.tormera.modules.nlayout.identification.GraphElementId endVertexId, java.util.ArrayList edgeBody);
		bool addSimpleEdge(com.tormera.modules.nlayout.graph.SimpleEdge edge);
		bool addSemiEdge(com.tormera.modules.nlayout.graph.SemiEdge edge);
		bool addSuperEdge(com.tormera.modules.nlayout.graph.SuperEdge edge);
		bool addDummyEdge(com.tormera.modules.nlayout.graph.Edge edge);
		bool addEdge(com.tormera.modules.nlayout.graph.Edge edge);
		bool deleteEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		bool deleteStar(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		/// <summary>
		/// deleteElements takes a java.util.List rather than the ArrayList used elsewhere, so any
		/// List of ids can be passed.
		/// </summary>
		bool deleteElements(java.util.List ids);
		com.tormera.modules.nlayout.graph.Vertex getVertex();
		com.tormera.modules.nlayout.graph.Vertex getVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getChildren(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		com.tormera.modules.nlayout.graph.SimpleEdge getSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		com.tormera.modules.nlayout.graph.SemiEdge getSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		com.tormera.modules.nlayout.graph.Edge getEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		com.tormera.modules.nlayout.graph.GraphElement getGraphElement(com.tormera.modules.nlayout.identification.GraphElementId graphElementId);
		/// <summary>
		/// The incidence queries return untyped ArrayList values whose elements must be cast to
		/// Edge, SimpleEdge, Vertex or the like.
		/// </summary>
		java.util.ArrayList getIncidentEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getIncidentSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		/// <summary>
		/// Unlike its neighbours this takes elementId, not vertexId, in line with semi edges
		/// accepting any GraphElement as an end in GraphElementFactory.createSemiEdge.
		/// </summary>
		java.util.ArrayList getIncidentSemiEdges(com.tormera.modules.nlayout.identification.GraphElementId elementId);
		java.util.ArrayList getIncidentSuperEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getIncidentLoopEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getIncomingSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getOutgoingSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.ArrayList getIncidentVertices(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		int getVertexDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		int getVertexInDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		int getVertexOutDegree(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		/// <summary>
		/// The id iterators here and the element iterators below, vertices, simpleEdges, semiEdges
		/// and getAllEdges, are all untyped java.util.Iterator values.
		/// </summary>
		java.util.Iterator verticesIds();
		java.util.Iterator simpleEdgesIds();
		java.util.Iterator semiEdgesIds();
		java.util.Iterator superEdgesIds();
		java.util.Iterator getAllEdges();
		java.util.Iterator simpleEdges();
		java.util.Iterator semiEdges();
		java.util.Iterator getEdges(java.util.ArrayList edgeIds);
		java.util.Iterator vertices();
		bool isEmpty();
		int getVerticesAmount();
		int getEdgesAmount();
		bool containsVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		bool containsEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		bool containsSimpleEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		bool containsSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		/// <summary>
		/// The IdGenerator is replaceable through setIdGenerator.
		/// </summary>
		com.tormera.modules.nlayout.identification.IdGenerator getIdGenerator();
		void setIdGenerator(com.tormera.modules.nlayout.identification.IdGenerator idGenerator);
		/// <summary>
		/// Takes the new position as a Point and returns a GraphSubset rather than a bool.
		/// </summary>
		com.tormera.modules.nlayout.graph.GraphSubset moveWithSuccessors(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.awt.Point newPosition);
		/// <summary>
		/// getEdgeTemplates returns a HashMap and completeEdges takes one, so the map from the
		/// first can be handed to the second, as Edge.getTemplate and Edge.completeBody do with an
		/// ArrayList for a single edge.
		/// </summary>
		java.util.HashMap getEdgeTemplates();
		void completeEdges(java.util.HashMap edgeTemplates);
		com.tormera.modules.nlayout.graph.Vertex getMaxDegreeVertex();
		/// <summary>
		/// Both overloads return a GraphSubset; the second also takes a java.util.List of ids.
		/// </summary>
		com.tormera.modules.nlayout.graph.GraphSubset orderEdges();
		com.tormera.modules.nlayout.graph.GraphSubset orderEdges(java.util.List ids);
		com.tormera.modules.nlayout.graph.GraphSubset positionLabels();
		/// <summary>
		/// pickUpAllSuccessors returns void and takes the caller's ArrayList, whereas
		/// pickUpChildSimpleEdges returns its ArrayList.
		/// </summary>
		void pickUpAllSuccessors(com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.util.ArrayList successors);
		java.util.ArrayList pickUpChildSimpleEdges(com.tormera.modules.nlayout.identification.GraphElementId parentId);
		/// <summary>
		/// Pairs with addGraphListener and with GraphListener.contentChanged, the listener's only
		/// method; no method to remove a listener is declared here.
		/// </summary>
		void fireContentChanged();
		void addGraphListener(com.tormera.modules.nlayout.graph.GraphListener l);
	}
}
