/*
 * Declares a traversal entry that holds a GraphElement, which can be read or replaced, and reports
 * a GraphElementId.
 */
using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedGraphElement
	{
		com.tormera.modules.nlayout.graph.GraphElement getGraphElement();
		void setGraphElement(GraphElement element);
		GraphElementId getId();
	}
}
