/*
 * The fields shared by vertex and edge info: the element's id, its parent's id, and two flags,
 * synchronized and controlled by layout.
 */
using System;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.info
{
	public interface GraphElementInfo
	{
		GraphElementId getId();
		void setId(GraphElementId id);
		GraphElementId getParentId();
		void setParentId(GraphElementId id);
		bool isSynchronized();
		void setSynchronized(bool isSynchronized);
		bool isControlledByLayout();
		void setControlledByLayout(bool controlledByLayout);
	}
}
