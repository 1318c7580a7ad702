/*
 * Declares the layout engine's entry points for one diagram. These cover full, initial, partial
 * and inner layouts, reactions to created, reshaped and deleted vertices, edges and selected
 * groups, alignment, arrangement and edge ordering. Data goes in and out as VertexInfo, EdgeInfo
 * or InfoStore records and GraphElementId keys, while an internal Graph can be read through
 * getInternalGraph. Setters supply the IdGenerator, PropertyManager, DiagramType and edge
 * representation the manager works with.
 */
using System;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout
{
	public interface LayoutManager
	{
		InfoStore alignVertices(java.util.List verticesIdsToAlign, sbyte alignSide);
		InfoStore arrangeVertives(java.util.List verticesIdsToArange, java.awt.Point guidePoint);
		EdgeInfo bodyPredictionUtil(BodyPredictionRequest request);
		LayoutResponse doInitialLayout(LayoutRequest request);
		InnerLayoutResponse doInnerLayout(InnerLayoutRequest request);
		LayoutResponse doLayout(LayoutRequest request);
		LayoutResponse doLayoutWith(LayoutRequest request);
		InfoStore doPartialLayout(PartialLayoutRequest request);
		EdgeInfo edgeCreated(EdgeInfo edgeInfo, bool isBodyCalculationRequired);
		void edgeDeleted(GraphElementId edgeId);
		EdgeInfo labelsReseted(LabelsResetedRequest request);
		InfoStore orderEdges(java.util.List edgesIdsToOrder);
		/// <summary>
		/// The selectedGroup methods take an InfoStore of the affected elements. Creation and
		/// reshaping also take flags for avoiding vertex overlap and recalculating edge bodies.
		/// </summary>
		InfoStore selectedGroupCreated(InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);
		void selectedGroupDeleted(java.util.List deletedElementsIds);
		InfoStore selectedGroupReshaped(InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);
		void selectedGroupUpdated(InfoStore updatedElements);
		VertexInfo vertexCreated(VertexInfo vertexInfo, bool avoidOverlapping);
		void vertexDeleted(GraphElementId vertexId);
		InfoStore vertexReshaped(VertexInfo vertexInfo, bool avoidOverlapping);
		void setIdGenerator(IdGenerator idGenerator);
		void setPropertyManager(PropertyManager propertyManager);
		DiagramType getDiagramType();
		void setDiagramType(DiagramType diagramType);
		java.util.List getAlgorithmsNames();
		void setEdgeRepresentation(sbyte edgeRepresentation);
		void fillGraphWithInfos(InfoStore infoStore);
		void scanGraphElementsToInfos(java.util.Iterator vertices, java.util.Iterator edges, InfoStore infoStore);
		java.util.ArrayList addVerticesToGraph(java.util.Iterator vertexInfos, bool correctShape, bool placeNullPositionedVertexWithoutOverlapping, GraphSubset updatedElements);
		java.util.ArrayList addEdgesToGraph(java.util.Iterator edgeInfos, GraphSubset updatedElements);
		/// <summary>
		/// composeUpdate turns a GraphSubset, such as the updatedElements argument of the two add
		/// methods above, into an InfoStore for the caller.
		/// </summary>
		InfoStore composeUpdate(GraphSubset graphSubset);
		void packInfoToSelectedGroupResponse(GraphSubset info, InfoStore response);
		Graph getInternalGraph();
		void test();
	}
}
