/*
 * A box EdgeSegment placed by its center and turned by a Rotation, with cosine and sine getters, a
 * separate default angle, an sbyte affixment, attachToLineSegment taking an EdgeSegmentLine, and
 * rotatePoint.
 */
using System;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentRotatedBox : com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox, com.tormera.modules.nlayout.graph.edge.EdgeSegment
	{
		void setCeneter(java.awt.Point center);
		java.awt.Point getCenter();
		int getX();
		int getY();
		double getCosRA();
		double getSinRA();
		void setRotation(Rotation rotation);
		void setDefaultRotation(double angle);
		double getDefaultRotation();
		void setAffixment(sbyte affixment);
		sbyte getAffixment();
		void attachToLineSegment(EdgeSegmentLine lineSegment);
		void rotatePoint(java.awt.Point p);
	}
}
