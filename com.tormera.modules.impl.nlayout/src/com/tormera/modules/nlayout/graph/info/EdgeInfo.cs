/*
 * The state of an edge as plain data: start and end element ids rather than objects, the body as
 * an ArrayList, start and end attach permissions, label infos, the hierarchical flag and an sbyte
 * representation code, plus the id, parent id and flags inherited from GraphElementInfo.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.edge;

namespace com.tormera.modules.nlayout.graph.info
{
	public interface EdgeInfo : com.tormera.modules.nlayout.graph.info.GraphElementInfo
	{
		GraphElementId getStartElementId();
		void setStartElementId(GraphElementId startElementId);
		GraphElementId getEndElementId();
		void setEndElementId(GraphElementId endElementId);
		ArrayList getBody();
		void setBody(ArrayList body);
		BoxAttachPermission getStartAttachPermission();
		BoxAttachPermission getEndAttachPermission();
		void setStartAttachPermission(BoxAttachPermission permission);
		void setEndAttachPermission(BoxAttachPermission permission);
		void addLabelInfo(com.tormera.modules.nlayout.graph.info.LabelInfo labelInfo);
		ArrayList getLabelsInfos();
		void setLabelsInfos(ArrayList labelInfos);
		java.util.Iterator getLabelsInfosIterator();
		void setHierarchical(bool b);
		bool getHierarchical();
		void setEdgeRepresentation(sbyte edgeRepresentation);
		sbyte getEdgeRepresentation();
	}
}
