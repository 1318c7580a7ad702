/*
 * A visitor passed to SimpleEdgeBody.processSegments, with a condition test, an action that also
 * receives an Iterator, and a result returned as object.
 */
using System;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentActor
	{
		bool checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment edgeSegment);
		void doAction(java.util.Iterator segs, com.tormera.modules.nlayout.graph.edge.EdgeSegment edgeSegment);
		object getResult();
	}
}
