/*
 * Helpers for edge bodies in layout. getEdgeSegmentIntersectionUtil finds where two line segments
 * meet and skips the joint of neighbouring segments. updateOneEndQuietly rebuilds one end of an
 * edge body: it routes a temporary edge to a dummy vertex and splices that edge's segments into
 * the body. Its three-argument overload can also detach the body template first and reapply it
 * afterwards.
 */
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
using java.util;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeRepresentationAuxiliaryUtils
	{
		public static EdgeSegmentLine calculateGuideLine(SimpleEdge edge)
		{
			PlaneSegment calculatedGuideLine = EdgeAttacher.calculateEdgeAttach(edge);
			// The start of the attach segment becomes the out point and its end the in point; a
			// null attach result stays null.
			return calculatedGuideLine == null ? null: new EdgeSegmentLineImpl(calculatedGuideLine.getStartPoint(), calculatedGuideLine.getEndPoint());
		}

		/// <summary>
		/// When the lines meet, both arguments must be EdgeSegmentLineImpl because of the casts.
		/// secondIndex == firstIndex + 1 marks neighbours whose shared end is not reported:
		/// segments 2 and 3 that both end at (10,20) give null.
		/// </summary>
		public static Point getEdgeSegmentIntersectionUtil(EdgeSegmentLine first, EdgeSegmentLine second, int firstIndex, int secondIndex)
		{
			if(first == null || !first.isValid() || second == null || !second.isValid())
				return null;
			PlaneLine l1 = new PlaneLine(first.getOutPoint(), first.getInPoint());
			PlaneLine l2 = new PlaneLine(second.getOutPoint(), second.getInPoint());

			Point p = l1.getIntersection(l2);
			if(p != null)
			{
			    bool first_pointDealsWithEnds = ((EdgeSegmentLineImpl)first).pointDealsWithEnds(p);
				bool second_pointDealsWithEnds = ((EdgeSegmentLineImpl)second).pointDealsWithEnds(p);
				if(first_pointDealsWithEnds && second_pointDealsWithEnds && (secondIndex - 1) == firstIndex)
					return null;

				LineSegment x1 = new LineSegment(first.getOutPoint().x, first.getInPoint().x);
				LineSegment y1 = new LineSegment(first.getOutPoint().y, first.getInPoint().y);
				LineSegment x2 = new LineSegment(second.getOutPoint().x, second.getInPoint().x);
				LineSegment y2 = new LineSegment(second.getOutPoint().y, second.getInPoint().y);

				// The crossing must lie within the x and y ranges of both segments, not just on
				// their lines.
				if(x1.pointBelongToSegment(p.x) && x2.pointBelongToSegment(p.x) &&
						y1.pointBelongToSegment(p.y) && y2.pointBelongToSegment(p.y))
				{
					return p;
				}
				else
					return null;
			}
			else
			{
				// No crossing point, so report the start of the segments' overlap instead, if
				// there is one.
				PlaneSegment origSegment = new PlaneSegment(first.getOutPoint(), first.getInPoint());
				PlaneSegment anotherSegment = new PlaneSegment(second.getOutPoint(), second.getInPoint());

				PlaneSegment overlapping = PlaneSegment.getOverlapping(origSegment , anotherSegment);
				if(overlapping != null && !(overlapping.isInane() && (secondIndex - 1) == firstIndex))
					return overlapping.getStartPoint();
				else
					return null;
			}
		}

		public static void updateOneEndQuietly(SimpleEdge edge, bool startUpdateIsRequired, bool sceletonIsSeparated)
		{
			if(edge == null)
				return;

			SimpleEdgeBody body = edge.getBody();
			ArrayList template = null;
			// The template is read before separateSceleton so that completeBody can reapply it
			// after the update.
			if(!sceletonIsSeparated && body != null)
			{
				template = body.getTemplate();
				body.separateSceleton();
			}

			updateOneEndQuietly(edge, startUpdateIsRequired);

			//restore the DECORATIONS information
			body = edge.getBody();
			if(body != null && template != null)
			{
				body = edge.getBody();
				body.completeBody(template);
			}
		}

		public static void updateOneEndQuietly(SimpleEdge edge, bool startUpdateIsRequired)
		{
			if(edge == null)
				return;

			SimpleEdgeBody body = edge.getBody();

			// With no body, an invalid body or at most one core segment, the default body is
			// recomputed and no splicing happens.
			if(body == null || !body.isValid() || body.getCoreSegmentsAmount() <= 1)
			{
				edge.calculateDefaultBody();
				return;
			}

			EdgeSegmentLine updatedSegment;
			// The end being rebuilt is cleared. The segment's other point stays and is where the
			// temporary edge ends. Core segments must be EdgeSegmentLine.
			if(startUpdateIsRequired)
			{
			    updatedSegment = (EdgeSegmentLine)body.getFirstCoreSegment();
				updatedSegment.setOutPoint(null);
			}
			else
			{
			    updatedSegment = (EdgeSegmentLine)body.getLastCoreSegment();
				updatedSegment.setInPoint(null);
			}

			Point newEndPoint;
			if(startUpdateIsRequired)
				newEndPoint = new Point(updatedSegment.getInPoint());
			else
				newEndPoint = new Point(updatedSegment.getOutPoint());

			//Make the decomposition:
			Graph graph = edge.getStartVertex().getParentGraph();

			// A 1x1 dummy vertex at the kept point lets a fresh edge, with the same
			// representation, be routed between the real end vertex and that point.
			Vertex dummyVertex = new VertexImpl(null, newEndPoint, new Dimension(1, 1));
			graph.addDummyVertex(dummyVertex);

			SimpleEdge newPartitionEdge;
			if(startUpdateIsRequired)
				newPartitionEdge = new SimpleEdgeImpl(null, edge.getStartVertex(), dummyVertex, null);
			else
				newPartitionEdge = new SimpleEdgeImpl(null, dummyVertex, edge.getEndVertex(), null);
			graph.addDummyEdge(newPartitionEdge);
			newPartitionEdge.setRepresentation(edge.getRepresentation());
			newPartitionEdge.calculateDefaultBody();

			ArrayList partialBodyStructure = newPartitionEdge.getBody().getStructureCopy();
			if(startUpdateIsRequired)
			{
			    int i;

				// Inserting at index 0 in reverse keeps segments 0..size-2 in order at the body's
				// front. The last partial segment is not added; its out point is taken instead.
				// Example: partial [A,B,C] gives [A,B,updated,...], with updated starting at C's
				// out point.
				for(i = partialBodyStructure.size() - 2; i > -1; i--)
					body.addSegment(0, (EdgeSegment)partialBodyStructure.get(i));

				EdgeSegmentLine restructuredSegment = (EdgeSegmentLine)(
												partialBodyStructure.get(partialBodyStructure.size() - 1));
				updatedSegment.setOutPoint(new Point(restructuredSegment.getOutPoint()));
			}
			else
			{
			    int i;

				// Mirror of the start case: partial segments from index 1 on are appended, and
				// partial[0]'s in point is taken by the updated segment.
				for(i = 1; i < partialBodyStructure.size(); i ++)
					body.addSegment( (EdgeSegment)partialBodyStructure.get(i));

				EdgeSegmentLine restructuredSegment = (EdgeSegmentLine)(partialBodyStructure.get(0));
				updatedSegment.setInPoint(new Point(restructuredSegment.getInPoint()));
			}
			graph.deleteStar(dummyVertex.getId());
		}

		public static Rectangle getVertexBox(GraphElement mayBeVertex)
		{
			return GraphUtil.isVertex(mayBeVertex) ? mayBeVertex.getBounds() : null;
		}
	}
}
