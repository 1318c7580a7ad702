/*
 * A straight EdgeSegment between an out point and an in point, with a length, vertical and
 * horizontal tests, and point hit tests, one of them taking an int proximity.
 */
using System;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentLine : com.tormera.modules.nlayout.graph.edge.EdgeSegment
	{
		Point getOutPoint();
		Point getInPoint();
		void setOutPoint(Point outPoint);
		void setInPoint(Point inPoint);
		bool pointDealsWithEnds(Point point);
		bool isVertical();
		bool isHorizontal();
		double getLength();
		bool pointDealsWithSegment(Point point, int proximity);
	}
}
