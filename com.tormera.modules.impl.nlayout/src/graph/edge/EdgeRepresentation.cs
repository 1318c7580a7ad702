/*
 * Declares, without implementing, the operations an edge representation performs on one edge; bend
 * and movePoint return a bool and take a segment or element number.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public interface EdgeRepresentation
	{
		void validateSceleton(com.tormera.modules.nlayout.graph.Edge edge);
		void calculateDefaultBody(com.tormera.modules.nlayout.graph.SimpleEdge edge);
		bool bend(com.tormera.modules.nlayout.graph.Edge edge, java.awt.Point bendPoint, int segmentNo);
		bool movePoint(com.tormera.modules.nlayout.graph.Edge edge, java.awt.Point actionPoint, int movedElementNo);
		void reduceBody(com.tormera.modules.nlayout.graph.Edge edge);
		int getDefaultCoreSegmentsAmount();
	}
}
