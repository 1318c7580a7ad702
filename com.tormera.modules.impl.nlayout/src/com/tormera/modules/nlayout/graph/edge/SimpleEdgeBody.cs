namespace com.tormera.modules.nlayout.graph.edge
{
	/// <summary>
	/// The body of an edge: its segments from the start to the end. Line segments form the core
	/// (the polyline); other segments (boxes) are adornments placed along it.
	/// </summary>
	public interface SimpleEdgeBody
	{
		java.util.Iterator segments();
		java.util.Iterator coreSegments();
		int getSegmentsAmount();
		int getCoreSegmentsAmount();
		EdgeSegment getSegmentWithNo(int segmentNo);
		EdgeSegment getFirstCoreSegment();
		EdgeSegment getLastCoreSegment();
		EdgeSegmentLine getLongestLineSegment();
		com.tormera.modules.nlayout.geometry.PlaneSegment[] getStartAttachSegment();
		com.tormera.modules.nlayout.geometry.PlaneSegment[] getEndAttachSegment();
		void addSegment(EdgeSegment segment);
		void addSegment(int segmentNo, EdgeSegment segment);
		void removeSegment(EdgeSegment segment);
		void removeSegments(com.tormera.modules.nlayout.geometry.LineSegment numbers);
		void processSegments(EdgeSegmentActor actor);
		void clear();
		bool isEmpty();
		bool isValid();
		bool dealsWithPoint(java.awt.Point point);
		bool intersectsWithRectangle(java.awt.Rectangle rect);
		java.awt.Rectangle getBounds();
		void applyParallelTranslation(java.awt.Point moveVector);
		java.util.ArrayList getStructureCopy();
		SimpleEdgeBody getCopy();
		java.util.ArrayList getTemplate();
		void separateSceleton();
		void completeBody(java.util.ArrayList template);
		void paint(java.awt.Graphics g);
	}
}
