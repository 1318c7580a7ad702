/*
 * Creates the objects of the layout graph: vertices, simple, semi and super edges, edge segments,
 * attach permissions, labels, the info records, graphs, subsets, trees and forests, and gives
 * access to the TopologyManager. Most create methods come as an empty form and a form that takes
 * initial geometry or structure, such as a position and size, end points or a body list. Simple
 * edges are built from two Vertex ends, semi edges from any two GraphElement ends.
 */
using System;
using Forest = com.tormera.modules.nlayout.graph.Forest;
using Graph = com.tormera.modules.nlayout.graph.Graph;
using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
using GraphElementFactory = com.tormera.modules.nlayout.graph.GraphElementFactory;
using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
using SemiEdge = com.tormera.modules.nlayout.graph.SemiEdge;
using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
using SuperEdge = com.tormera.modules.nlayout.graph.SuperEdge;
using TopologyManager = com.tormera.modules.nlayout.graph.TopologyManager;
using Tree = com.tormera.modules.nlayout.graph.Tree;
using Vertex = com.tormera.modules.nlayout.graph.Vertex;
using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
using EdgeSegmentRotatedBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox;
using EdgeSegmentStableBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentStableBox;
using Label = com.tormera.modules.nlayout.graph.edge.Label;
using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
using LabelInfo = com.tormera.modules.nlayout.graph.info.LabelInfo;
using VertexInfo = com.tormera.modules.nlayout.graph.info.VertexInfo;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using Dimension = java.awt.Dimension;
using Point = java.awt.Point;
using ArrayList = java.util.ArrayList;

namespace com.tormera.modules.nlayout.graph
{
	public interface GraphElementFactory
	{
		Vertex createVertex(GraphElementId id);
		Vertex createVertex(GraphElementId id, Point position, Dimension size);
		SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end);
		SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end, ArrayList body);
		SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end);
		SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end, ArrayList body);
		SuperEdge createSuperEdge(GraphElementId id);
		/// <summary>
		/// The branch list is an untyped ArrayList; SuperEdge itself declares only getBranchesIds,
		/// an Iterator.
		/// </summary>
		SuperEdge createSuperEdge(GraphElementId id, ArrayList banches);
		EdgeSegmentLine createEdgeSegmentLine();
		EdgeSegmentLine createEdgeSegmentLine(Point outPoint, Point inPoint);
		EdgeSegmentRotatedBox createEdgeSegmentRotatedBox();
		EdgeSegmentRotatedBox createEdgeSegmentRotatedBox(Point center, Dimension size);
		EdgeSegmentStableBox createEdgeSegmentStableBox();
		EdgeSegmentStableBox createEdgeSegmentStableBox(Point position, Dimension size);
		/// <summary>
		/// Takes no arguments; per-side availability and intervals are set with
		/// BoxAttachPermission's own methods.
		/// </summary>
		BoxAttachPermission createBoxAttachPermission();
		/// <summary>
		/// Labels take only a position and size here; affixment, orientation and rotation are set
		/// on the Label itself.
		/// </summary>
		Label createEdgeLabel(Point position, Dimension size);
		VertexInfo createVertexInfo(GraphElementId vertexId);
		VertexInfo createVertexInfo(GraphElementId vertexId, Point position, Dimension size);
		EdgeInfo createEdgeInfo(GraphElementId edgeId);
		/// <summary>
		/// The parameters match Graph.addSimpleEdge's id-based overload: edge id, start and end
		/// vertex ids, and the body list.
		/// </summary>
		EdgeInfo createEdgeInfo(GraphElementId edgeId, GraphElementId startVertexId, GraphElementId endVertexId, ArrayList body);
		LabelInfo createLabelInfo();
		/// <summary>
		/// InfoStore collects VertexInfo and EdgeInfo records; it has no add method for LabelInfo,
		/// which EdgeInfo holds instead.
		/// </summary>
		InfoStore createInfoStore();
		Graph createGraph(GraphElementId id);
		Graph createGraph(GraphElementId id, Point position, Dimension size);
		GraphSubset createGraphSubset();
		Tree createTree(GraphElementId id);
		Forest createForest();
		/// <summary>
		/// A getter, unlike every other method of this interface, which all begin with create.
		/// </summary>
		TopologyManager getTopolotyManager();
	}
}
