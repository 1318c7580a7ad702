/*
 * A box EdgeSegment placed by a Point position, adding only a position getter and setter to
 * EdgeSegmentBox.
 */
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentStableBox : com.tormera.modules.nlayout.graph.edge.EdgeSegmentBox, com.tormera.modules.nlayout.graph.edge.EdgeSegment
	{
		void setPosition(java.awt.Point position);
		java.awt.Point getPosition();
	}
}
