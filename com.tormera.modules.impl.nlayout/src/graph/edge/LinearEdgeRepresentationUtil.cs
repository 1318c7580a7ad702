/*
 * Implements a straight-line edge representation whose body is a chain of line segments that can
 * be bent, have a shared point moved, and be shortened. In this code a segment's out-point is
 * where it begins and its in-point where it ends, as the insertion order in bend shows. bend and
 * movePoint edit endpoints, call updateStart or updateEnd when the first or last core segment was
 * touched, call SimpleEdgeBodyImpl.mergeOneLineSegments, and then run translate, which calls
 * reduceBody. reduceBody keeps cutting the body at vertex boxes and crossings until no further cut
 * applies.
 */
using System;
using com.ms.vjsharp.lang;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/**
	* LinearEdgeRepresentationUtil
	*
	* <BR>Type: LinearEdgeRepresentationUtil
	* <BR>Created: 2004-11-01 16:43:06
	* <BR>Modified: 2004-11-01 16:43:06
	* </BR></BR></BR></BR>
	*
	*  @version 1.0
	*/
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/graph/edge/EdgeRepresentation;")]
	public class LinearEdgeRepresentationUtil : EdgeRepresentation
	{
		////////////////////////////////////////
		// FUNCTIONS
		////////////////////////////////////////
		
		
		
		/**
		* ensures the correct and neccessary structure of the edge
		*
		*  @param edge  the edge for which the FORMAT should be complied
		*/
		public virtual void  validateSceleton(com.tormera.modules.nlayout.graph.Edge edge)
		{
		}
		
		/// <summary>
		/// A null edge is ignored; otherwise the body is replaced by a list holding only the guide
		/// line from EdgeRepresentationAuxiliaryUtils.calculateGuideLine, which is why
		/// getDefaultCoreSegmentsAmount gives 1.
		/// </summary>
		public virtual void  calculateDefaultBody(com.tormera.modules.nlayout.graph.SimpleEdge edge)
		{
			if (edge == null)
				return ;
			
			java.util.ArrayList bodyParts = new java.util.ArrayList();
			bodyParts.add(EdgeRepresentationAuxiliaryUtils.calculateGuideLine(edge));
			((com.tormera.modules.nlayout.graph.Edge) edge).setBody(bodyParts);
		}
		
		/// <summary>
		/// Splits the first line segment at or after segmentNo at bendPoint. It returns false for
		/// null arguments, a negative number, an empty body, or when no line segment lies at or
		/// past segmentNo. Example: a line A to B at index 2 bent at P becomes a new segment A to P
		/// at index 2, followed by the original shortened to P to B at index 3.
		/// </summary>
		public virtual bool bend(com.tormera.modules.nlayout.graph.Edge edge, java.awt.Point bendPoint, int segmentNo)
		{
			
			if (edge == null || bendPoint == null || segmentNo < 0)
				return false;
			com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
			if (body == null || body.isEmpty())
				return false;
			
			com.tormera.modules.nlayout.graph.edge.EdgeSegment actionSegmentClaimant = null;
			int i;
			// If segmentNo is at or past the segment count the loop never runs, the claimant stays
			// null, and the method returns false.
			for (i = segmentNo; i < body.getSegmentsAmount(); i++)
			{
				actionSegmentClaimant = body.getSegmentWithNo(i);
				if (actionSegmentClaimant.getType() == com.tormera.modules.nlayout.graph.edge.EdgeSegment_Fields.esLine)
					break;
			}
			
			Debug.logMe(new java.lang.StringBuffer().append("LinearEdgeRepresentationUtil(): \nedgeBody = \n").append((object) body).ToString(), false);
			Debug.logMe(new java.lang.StringBuffer().append("\nsegmentNo = \n").append(segmentNo).ToString(), false);
			Debug.logMe(new java.lang.StringBuffer().append("\nactionSegmentClaimant = \n").append((object) actionSegmentClaimant).ToString(), false);
			
			if (actionSegmentClaimant == null || actionSegmentClaimant.getType() != com.tormera.modules.nlayout.graph.edge.EdgeSegment_Fields.esLine)
				return false;
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine es = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) actionSegmentClaimant;
			
			// Each point is copied with new Point, so the two segments and the caller's bendPoint
			// never share a mutable Point.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine newLS = new EdgeSegmentLineImpl(new java.awt.Point(es.getOutPoint()), new java.awt.Point(bendPoint));
			es.setOutPoint(new java.awt.Point(bendPoint));
			
			// The new segment is inserted at the index where the line was found, just before it,
			// past any non-line segments that were skipped.
			body.addSegment(i, (com.tormera.modules.nlayout.graph.edge.EdgeSegment) newLS);
			
			com.tormera.modules.nlayout.graph.edge.EdgeSegment firstSeg = body.getFirstCoreSegment();//the firsr core segment
			com.tormera.modules.nlayout.graph.edge.EdgeSegment lastSeg = body.getLastCoreSegment();//the las core segment
			
			// Checked after the insertion. The new piece is the first core segment only when the
			// split line was first, and the shortened original is last only when it was last.
			if (firstSeg.Equals(newLS))
				edge.updateStart();
			if (lastSeg.Equals(es))
				edge.updateEnd();
			
			((SimpleEdgeBodyImpl) edge.getBody()).mergeOneLineSegments();
			
			// Passing false makes translate set the template aside with separateSceleton before
			// reduceBody and restore it with completeBody afterwards.
			translate(edge, false);
			
			Debug.logMe(new java.lang.StringBuffer().append("LinearEdgeRepresentationUtil(): \nedgeBody (after) = \n").append((object) body).ToString(), false);
			
			return true;
		}
		
		
		/// <summary>
		/// Moves the point shared by segments movedElementNo - 1 and movedElementNo: the earlier
		/// one's in-point and the later one's out-point both become actionPoint. Returns true if at
		/// least one of the two was valid and changed. Both are cast to EdgeSegmentLine without a
		/// type check, so the body must hold line segments at those indices.
		/// </summary>
		public virtual bool movePoint(com.tormera.modules.nlayout.graph.Edge edge, java.awt.Point actionPoint, int movedElementNo)
		{
			if (edge == null || actionPoint == null || movedElementNo < 0)
				return false;
			
			com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
			if (body == null || body.isEmpty())
				return false;
			
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine ls1 = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) body.getSegmentWithNo(movedElementNo - 1);
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine ls2 = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) body.getSegmentWithNo(movedElementNo);
			
			bool result = false;
			
			if (ls1 != null && ((com.tormera.modules.nlayout.graph.edge.EdgeSegment) ls1).isValid())
			{
				ls1.setInPoint(new java.awt.Point(actionPoint));
				result = true;
			}
			
			if (ls2 != null && ((com.tormera.modules.nlayout.graph.edge.EdgeSegment) ls2).isValid())
			{
				ls2.setOutPoint(new java.awt.Point(actionPoint));
				result = true;
			}
			
			//----------------------------------------
			com.tormera.modules.nlayout.graph.edge.EdgeSegment firstSeg = body.getFirstCoreSegment();//the firsr core segment
			com.tormera.modules.nlayout.graph.edge.EdgeSegment lastSeg = body.getLastCoreSegment();//the las core segment
			
			// firstSeg and lastSeg are read after the moves, and an end of the edge is refreshed
			// only when ls1 is the first core segment or ls2 the last.
			if (firstSeg.Equals(ls1))
				edge.updateStart();
			if (lastSeg.Equals(ls2))
				edge.updateEnd();
			
			((SimpleEdgeBodyImpl) edge.getBody()).mergeOneLineSegments();
			//----------------------------------------
			
			translate(edge, true);
			
			// The value reflects only the endpoint moves. Neither the merge nor translate(edge,
			// true) changes it; translate(edge, true) runs reduceBody without setting the template
			// aside.
			return result;
		}
		
		
		
		
		/// <summary>
		/// For each valid line segment in turn, reduceBody first tries to cut it where it enters
		/// the end vertex box and drop every later segment. Next it tries to cut it where it enters
		/// the start vertex box and drop every earlier one. Last, it tries to join it with the
		/// farthest later line segment it crosses and drop those between. After any cut the scan
		/// restarts from index 0, because removal shifts the indices.
		/// </summary>
		public virtual void  reduceBody(com.tormera.modules.nlayout.graph.Edge edge)
		{
			if (edge == null || edge.bodyIsEmpty())
				return ;
			
			com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
			
			com.tormera.modules.nlayout.graph.edge.EdgeSegment workSegment;
			
			EdgeSegmentLineImpl joint, intersection;
			java.awt.Point intsPoint;
			
			// Both vertex boxes are computed once before the loop and reused on every pass.
			java.awt.Rectangle edgeStBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getStart());
			java.awt.Rectangle edgeEnBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getEnd());
			
			bool reduced = true;
			while (reduced)
			{
				reduced = false;
				
				for (int sn = 0; sn < body.getSegmentsAmount(); sn++)
				{
					workSegment = body.getSegmentWithNo(sn);
					if (workSegment == null || !workSegment.isValid() || workSegment.getType() != com.tormera.modules.nlayout.graph.edge.EdgeSegment_Fields.esLine)
						continue;
					
					joint = (EdgeSegmentLineImpl) workSegment;
					
					intsPoint = this.getBodySegmentClosestIntoRectIntersectionPoint(edgeEnBox, joint, true);
					if (intsPoint != null)
					{
						joint.setInPoint(new java.awt.Point(intsPoint));
						// Example: with five segments and a cut at sn 1, the range passed is 2 to
						// 4, the segments after the cut one.
						body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment((float) (sn + 1), (float) (body.getSegmentsAmount() - 1)));
						reduced = true;
						break;
					}
					
					intsPoint = this.getBodySegmentClosestIntoRectIntersectionPoint(edgeStBox, joint, false);
					if (intsPoint != null)
					{
						joint.setOutPoint(new java.awt.Point(intsPoint));
						// The range runs from sn - 1 down to 0, the segments before the cut one.
						body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment((float) (sn - 1), 0f));
						reduced = true;
						break;
					}
					
					for (int sn2 = body.getSegmentsAmount() - 1; sn2 > sn; sn2--)
					{
						workSegment = body.getSegmentWithNo(sn2);
						if (workSegment == null || !workSegment.isValid() || workSegment.getType() != com.tormera.modules.nlayout.graph.edge.EdgeSegment_Fields.esLine)
							continue;
						
						intersection = (EdgeSegmentLineImpl) workSegment;
						
						intsPoint = EdgeRepresentationAuxiliaryUtils.getEdgeSegmentIntersectionUtil(joint, intersection, sn, sn2);
						if (intsPoint == null)
							continue;
						
						// The first segment now ends and the later one now begins at the crossing,
						// so the segments between them, indices sn + 1 to sn2 - 1, are removed.
						joint.setInPoint(new java.awt.Point(intsPoint));
						intersection.setOutPoint(new java.awt.Point(intsPoint));
						body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment((float) (sn2 - 1), (float) (sn + 1)));
						reduced = true;
						break;
					}
					
					// Carries the inner break outward so the for loop stops and the while loop
					// rescans the changed body.
					if (reduced)
						break;
				}
			}
		}

        /**
         * Returns the default amount of core segments in edge's body,
         * that is edge's body created according to the listed edge representation
         *
         *  @return  the default core segments amount
         */

        public virtual int getDefaultCoreSegmentsAmount()
        {
            int result = 1;
            return result;
        }
		
		/// <summary>
		/// With withoutSetOnList false, translate saves the body's template and separates the
		/// skeleton before reduceBody, then completes the body from the saved template; with true,
		/// reduceBody works on the body as it is.
		/// </summary>
		private void  translate(com.tormera.modules.nlayout.graph.Edge edge, bool withoutSetOnList)
		{
			java.util.ArrayList template = null;
			
			if (!withoutSetOnList)
			{
				template = edge.getBody().getTemplate();
				edge.getBody().separateSceleton();
			}
			
			reduceBody(edge);
			
			if (!withoutSetOnList)
				edge.getBody().completeBody(template);
		}
		
		
		
		/// <summary>
		/// Finds where the segment's line crosses rect and keeps crossings that lie on the segment
		/// within a tolerance of 2 and are not rejected by pointDealsWithEnds; a single remaining
		/// crossing is returned. With two, start picks a reference end, the out-point when true and
		/// the in-point when false. If that end lies between the crossings the second is returned,
		/// otherwise the first, and null is returned when the chosen point fails
		/// pointDealsWithEnds.
		/// </summary>
		private java.awt.Point getBodySegmentClosestIntoRectIntersectionPoint(java.awt.Rectangle rect, EdgeSegmentLineImpl bodySegment, bool start)
		{
			if (rect == null)
				return null;
			
			com.tormera.modules.nlayout.geometry.PlaneLine bodyLine = new com.tormera.modules.nlayout.geometry.PlaneLine(bodySegment.getOutPoint(), bodySegment.getInPoint());
			java.util.ArrayList intersectionPoints = bodyLine.getIntersectionsWithRect(rect);
			
			if (intersectionPoints == null || intersectionPoints.size() == 0)
				return null;
			
			int threshhold = 2;
			
			com.tormera.modules.nlayout.geometry.PlaneSegment bdsPlaneSegment = new com.tormera.modules.nlayout.geometry.PlaneSegment(bodySegment.getOutPoint(), bodySegment.getInPoint());
			
			//delete from list intersection points, which lay outside the bodySegment
			for (int ip = 0; ip < intersectionPoints.size(); ip++)
			{
				
				java.awt.Point intPoint = (java.awt.Point) intersectionPoints.get(ip);
				
				// ip-- keeps the index on the element that slid into the removed slot, so no point
				// is skipped.
				if (!bdsPlaneSegment.pointBelongToSegment(intPoint, threshhold) || bodySegment.pointDealsWithEnds(intPoint))
					intersectionPoints.remove(ip--);
			}
			
			if (intersectionPoints.size() == 0)
				return null;
			
			bool onlyOnePoint = intersectionPoints.size() == 1;
			
			java.awt.Point intsPoint1 = (java.awt.Point) intersectionPoints.get(0);
			
			if (onlyOnePoint)
			{
				return intsPoint1;
			}
			else
			{
				java.awt.Point intsPoint2 = (java.awt.Point) intersectionPoints.get(1);
				
				java.awt.Point secondBP = !start?bodySegment.getInPoint():bodySegment.getOutPoint();
				
				if (com.tormera.modules.nlayout.geometry.PlaneSegment.pointBelongToSegment(secondBP, intsPoint1, intsPoint2, threshhold))
				{
					if (bodySegment.pointDealsWithEnds(intsPoint2))
						return null;
					return intsPoint2;
				}
				else
				{
					if (bodySegment.pointDealsWithEnds(intsPoint1))
						return null;
					return intsPoint1;
				}
			}
		}

        public override System.String ToString()
        {
            System.String result = "Linear";
            return result;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			System.Object generatedAux = base.MemberwiseClone();
			return generatedAux;
		}
	}
}
