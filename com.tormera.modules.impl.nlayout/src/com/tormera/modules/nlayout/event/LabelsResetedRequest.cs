/*
 * Collects LabelInfo records, added one at a time, for one edge identified by GraphElementId. Both
 * list getters return an ArrayList.
 */
using System;
using LabelInfo = com.tormera.modules.nlayout.graph.info.LabelInfo;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using ArrayList = java.util.ArrayList;

namespace com.tormera.modules.nlayout.@event
{
	public interface LabelsResetedRequest
	{
		void addLabelInfo(LabelInfo labelInfo);
		ArrayList getLabelsInfos();
		ArrayList getLabelsInfosArray();
		GraphElementId getEdgeId();
	}
}
