/*
 * Declares what every edge of the layout graph offers on top of GraphElement: its two ends, read
 * as elements or as GraphElementId values, a body of segments held as a SimpleEdgeBody, attach
 * permissions for each end, labels, direction flags and a representation code. Body content goes
 * in and out as ArrayList values through setBody, updateBody, getTemplate and completeBody, while
 * getBody and getBodyCopy return a SimpleEdgeBody. getInfo and scanInfo exchange the edge's state
 * as an EdgeInfo, and getLabelsInfos and scanLabels do the same for its labels as a list.
 */
using System;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using Edge = com.tormera.modules.nlayout.graph.Edge;
using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
using SimpleEdgeBody = com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody;
using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
using Point = java.awt.Point;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;

namespace com.tormera.modules.nlayout.graph
{
	public interface Edge : com.tormera.modules.nlayout.graph.GraphElement
	{
		void calculateDefaultBody();
		void updateBody(ArrayList newBody);
		void updateEnds();
		void updateStart();
		void updateEnd();
		GraphElement getStart();
		GraphElement getEnd();
		GraphElementId getStartId();
		GraphElementId getEndId();
		/// <summary>
		/// Returns a GraphElement, not a Vertex, the same type getStart and getEnd return.
		/// </summary>
		GraphElement getAnotherEndPoint(GraphElementId antiGuideVertexId);
		bool startsWith(GraphElementId id);
		bool endsWith(GraphElementId id);
		bool vertexIncidentToStart(GraphElementId vertexId);
		bool vertexIncidentToEnd(GraphElementId vertexId);
		bool isLoop();
		bool isSemi();
		void setStartAttachPermission(BoxAttachPermission boxAttachPermission);
		void setEndAttachPermission(BoxAttachPermission boxAttachPermission);
		BoxAttachPermission getStartAttachPermission();
		BoxAttachPermission getEndAttachPermission();
		SimpleEdgeBody getBody();
		void setBody(ArrayList body);
		void devastateBody();
		bool bodyIsEmpty();
		bool bodyIsValid();
		ArrayList getTemplate();
		void completeBody(ArrayList template);
		void positionAdornments();
		SimpleEdgeBody getBodyCopy();
		void reduceBody();
		bool bodyIsValidLogically();
		/// <summary>
		/// These three take a SimpleEdgeBody argument instead of working on the edge's own body, so
		/// a body such as one returned by getBodyCopy can be passed in.
		/// </summary>
		bool givenEdgeBodyIsValidLogically(SimpleEdgeBody someBody);
		bool startBodySegmentIsAttached(SimpleEdgeBody someBody);
		bool endBodySegmentIsAttached(SimpleEdgeBody someBody);
		/// <summary>
		/// bend and movePoint take an index, segmentNo or movedElementNo, next to the point, and
		/// report through their bool result.
		/// </summary>
		bool bend(Point bendPoint, int segmentNo);
		bool movePoint(Point actionPoint, int movedElementNo);
		ArrayList getLabels();
		void setLabels(ArrayList labels);
		ArrayList getLabelsInfos();
		void scanLabels(ArrayList labelInfos);
		Iterator getLabelsIterator();
		void positionLabels();
		/// <summary>
		/// Direction and directedness are two separate boolean pairs: getDirection with
		/// setDirection, and isDirected with setDirected.
		/// </summary>
		bool getDirection();
		void setDirection(bool direction);
		bool isDirected();
		void setDirected(bool directed);
		/// <summary>
		/// The sbyte code has the same type EdgeInfo uses in setEdgeRepresentation and
		/// getEdgeRepresentation.
		/// </summary>
		void setRepresentation(sbyte newRepresentation);
		sbyte getRepresentation();
		EdgeInfo getInfo();
		void scanInfo(EdgeInfo info);
	}
}
