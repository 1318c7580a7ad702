/*
 * Input of a partial layout: an InfoStore plus resize permissions for vertices. Each vertex can be
 * explicitly allowed or forbidden to be resized, and a default permission flag is kept alongside.
 */
using System;
using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;

namespace com.tormera.modules.nlayout.@event
{
	public interface PartialLayoutRequest
	{
		void setDefaultResizePermission(bool defaultResizePermission);
		bool getDefaultResizePermission();
		void forbidResizeVertex(GraphElementId vertexId);
		void allowResizeVertex(GraphElementId vertexId);
		bool isVertexAllowedToBeResized(GraphElementId vertexId);
		bool isVertexFordibbenToBeResized(GraphElementId vertexId);
		InfoStore getInfoStore();
	}
}
