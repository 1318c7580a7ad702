/*
 * Holds vertices and SimpleEdge objects addressed by GraphElementId: adding, lookup, incident,
 * incoming and outgoing edge queries, children, deletion of an edge, of a vertex's star or of any
 * element, counts, iterators and painting. It mirrors part of Graph's interface but deals only in
 * SimpleEdge, with no semi or super edges, and its add and delete methods report through a bool.
 */
using System;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using Vertex = com.tormera.modules.nlayout.graph.Vertex;
using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface GraphStructure
	{
		bool addVertex(Vertex vertex);
		bool addEdge(SimpleEdge edge);
		Vertex getVertex(GraphElementId id);
		Vertex getVertex();
		SimpleEdge getEdge(GraphElementId id);
		java.util.ArrayList getIncidentEdges(GraphElementId vertexId);
		java.util.ArrayList getIncomingEdges(GraphElementId vertexId);
		java.util.ArrayList getOutgoingEdges(GraphElementId vertexId);
		java.util.ArrayList getChildren(GraphElementId vertexId);
		java.util.ArrayList getIncidentVertices(GraphElementId vertexId);
		bool deleteStar(GraphElementId vertexId);
		bool deleteEdge(GraphElementId edgeId);
		/// <summary>
		/// Takes a single id, where Graph.deleteElements takes a List of them.
		/// </summary>
		bool deleteElement(GraphElementId elementId);
		bool isEmpty();
		int getVerticesAmount();
		int getEdgesAmount();
		java.util.Iterator verticesIds();
		java.util.Iterator vertices();
		java.util.Iterator edgesIds();
		java.util.Iterator edges();
		bool containsVertex(GraphElementId vertexId);
		bool containsEdge(GraphElementId edgeId);
		void paint(java.awt.Graphics g);
	}
}
