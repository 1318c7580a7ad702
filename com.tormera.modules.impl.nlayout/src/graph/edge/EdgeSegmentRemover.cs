/*
 * Segment actor that removes the current segment through the iterator. Subclasses decide which
 * segments qualify via checkCondition, and getResult always returns null.
 */
using System;

using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
using java.util;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeSegmentRemover
		: EdgeSegmentActor
	{
		public abstract bool checkCondition(EdgeSegment segment);

		public virtual void doAction(Iterator segmentsIterator,
								EdgeSegment curSegment)
		{
			if(segmentsIterator == null)
				return;

			segmentsIterator.remove();
		}

		public virtual Object getResult()
		{ return null; }
	}
}
