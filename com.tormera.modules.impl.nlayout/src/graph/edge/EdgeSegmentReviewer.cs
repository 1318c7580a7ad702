/*
 * Segment actor base whose checkCondition accepts every segment. Subclasses supply doAction, and
 * getResult returns null.
 */
using System;

using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
using java.util;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeSegmentReviewer
		: EdgeSegmentActor
	{
		public abstract void doAction(Iterator segmentsIterator,
								EdgeSegment curSegment);
		public virtual bool checkCondition(EdgeSegment segment)
		{ return true;}

		public virtual Object getResult()
		{ return null; }

	}
}
