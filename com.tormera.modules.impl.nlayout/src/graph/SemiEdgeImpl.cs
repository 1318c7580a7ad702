/*
 * Routes and re-attaches an edge with at least one end on another edge instead of a vertex.
 * Whether each end is a vertex is recorded at construction and picks the routing path.
 * calculateDefaultBody works with the parent graph's router indirectly. It adds a zero-size dummy
 * vertex at the point of the attached edge closest to the real vertex's centre, routes a temporary
 * simple edge to it, copies that body and deletes the dummy again. updateSomeEnds keeps an
 * existing multi-segment body and moves only its outer end points, with ClosestPointActor scanning
 * the attached edge's line segments for the nearest point.
 */
using System;
namespace com.tormera.modules.impl.nlayout.graph {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/SemiEdge;")]
    public class SemiEdgeImpl : com.tormera.modules.impl.nlayout.graph.EdgeImpl, com.tormera.modules.nlayout.graph.SemiEdge
    {
        /// <summary>
        /// Convenience constructor that starts the edge with no body.
        /// </summary>
        public SemiEdgeImpl(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.graph.GraphElement incidentStart, com.tormera.modules.nlayout.graph.GraphElement incidentEnd) : this(id, incidentStart, incidentEnd, null)
        {
        }

        /// <summary>
        /// Both flags are set only in the constructor, from the end fields filled by the base
        /// constructor; no method shown recomputes them.
        /// </summary>
        private bool myStartIsVertex;
        private bool myEndIsVertex;
        public SemiEdgeImpl(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.graph.GraphElement incidentStart, com.tormera.modules.nlayout.graph.GraphElement incidentEnd, java.util.ArrayList body) : base(id, incidentStart, incidentEnd, body)
        {
            myStartIsVertex = false;
            myEndIsVertex = false;
            // Classifies each end once so the routing code can branch on a flag and cast myStart
            // or myEnd to Vertex or SimpleEdge without rechecking.
            myStartIsVertex = com.tormera.modules.impl.nlayout.graph.GraphUtil.isVertex(myStart);
            myEndIsVertex = com.tormera.modules.impl.nlayout.graph.GraphUtil.isVertex(myEnd);
        }
        /// <summary>
        /// An edge counts as semi only while the base validity check passes and at most one of its
        /// ends is a vertex; an edge joining two vertices is never semi.
        /// </summary>
        public override bool isSemi()
        {
            bool valid = base.isValid();
            return valid && !(myStartIsVertex && myEndIsVertex);
        }

        public virtual bool startIsVertex()
        {
            return myStartIsVertex;
        }

        public virtual bool endIsVertex()
        {
            return myEndIsVertex;
        }

        /// <summary>
        /// Copies onto the same two ends; getCopyWithObjects is the variant that lets callers
        /// rebind the ends.
        /// </summary>
        public override com.tormera.modules.nlayout.graph.GraphElement getCopy()
        {
            return getCopyWithObjects(myStart, myEnd);
        }

        /// <summary>
        /// Builds a new SemiEdgeImpl with the same id and the given ends, so its vertex flags are
        /// recomputed from those ends rather than copied.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.SemiEdge getCopyWithObjects(com.tormera.modules.nlayout.graph.GraphElement incidentStart, com.tormera.modules.nlayout.graph.GraphElement incidentEnd)
        {
            com.tormera.modules.nlayout.graph.SemiEdge copy = new com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl(getId(), incidentStart, incidentEnd, (myBody != null ? myBody.getStructureCopy() : null));
            copy.setDirection(getDirection());
            copy.setDirected(isDirected());
            // Attach permissions are deep-copied via getCopy, while myRepresentation and getData()
            // are handed to the copy as the same references.
            copy.setStartAttachPermission((myStartAttachPermission != null ? myStartAttachPermission.getCopy() : null));
            copy.setEndAttachPermission((myEndAttachPermission != null ? myEndAttachPermission.getCopy() : null));
            copy.setRepresentation(myRepresentation);
            copy.setData(getData());
            // Labels are rebuilt on the copy from the label infos rather than shared.
            copy.scanLabels(getLabelsInfos());
            return copy;
        }

        /// <summary>
        /// Replaces the body with a freshly routed one, keeping any template of the old body so it
        /// can be completed onto the new skeleton afterwards.
        /// </summary>
        public override void calculateDefaultBody()
        {
            // An invalid edge, or one whose ends are both vertices, keeps its body untouched.
            if (!isSemi())
            {
                return;
            }

            com.tormera.modules.nlayout.graph.Graph parentGraph = getParentGraph();
            java.util.ArrayList template = null;
            if (myBody != null)
            {
                // The template must be taken before separateSceleton and setBody change the old
                // body.
                template = myBody.getTemplate();
                myBody.separateSceleton();
            }

            java.util.ArrayList newBody;
            // When both flags are false, the body is taken from calculateBodyBetweenEdges.
            if (myStartIsVertex)
            {
                newBody = calculateBodyFromVertex(parentGraph, true);
            }
            else if (myEndIsVertex)
            {
                newBody = calculateBodyFromVertex(parentGraph, false);
            }
            else
            {
                newBody = calculateBodyBetweenEdges();
            }

            setBody(newBody);
            // The saved template is reapplied only when setBody has left a body in place.
            if (template != null && myBody != null)
            {
                myBody.completeBody(template);
            }
        }

        /// <summary>
        /// Routes a temporary simple edge between the real vertex end and a dummy vertex on the
        /// attached edge and returns a structure copy of its body.
        /// </summary>
        private java.util.ArrayList calculateBodyFromVertex(com.tormera.modules.nlayout.graph.Graph parentGraph, bool fromStart)
        {
            com.tormera.modules.nlayout.graph.Vertex dummyVertex = createDummyVertex();
            parentGraph.addDummyVertex(dummyVertex);
            com.tormera.modules.nlayout.graph.SimpleEdge dummyEdge;
            // The dummy edge's direction follows this edge, so the copied body runs from this
            // edge's start towards its end.
            if (fromStart)
            {
                dummyEdge = new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(null, (com.tormera.modules.nlayout.graph.Vertex)myStart, dummyVertex);
            }
            else
            {
                dummyEdge = new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(null, dummyVertex, (com.tormera.modules.nlayout.graph.Vertex)myEnd);
            }

            parentGraph.addDummyEdge(dummyEdge);
            // The body is copied before deleteStar because it belongs to the dummy edge, which is
            // taken out of the graph together with its vertex.
            dummyEdge.calculateDefaultBody();
            java.util.ArrayList body = dummyEdge.getBody().getStructureCopy();
            parentGraph.deleteStar(dummyVertex.getId());
            return body;
        }

        private java.util.ArrayList calculateBodyBetweenEdges()
        {
            return null;
        }

        /// <summary>
        /// After a new body is set, labels and adornments are repositioned along it.
        /// </summary>
        public override void updateBody(java.util.ArrayList newBody)
        {
            setBody(newBody);
            positionLabels();
            positionAdornments();
        }

        public override void updateEnds()
        {
            updateSomeEnds(true, true);
        }

        public override void updateStart()
        {
            updateSomeEnds(true, false);
        }

        public override void updateEnd()
        {
            updateSomeEnds(false, true);
        }

        /// <summary>
        /// Moves only the requested ends of the current body, keeping its middle and its template.
        /// </summary>
        public virtual void updateSomeEnds(bool updateStart, bool updateEnd)
        {
            if (!isValid())
            {
                return;
            }

            // A missing body or one with at most one core segment has no inner part to keep, so a
            // full reroute is done instead.
            if (myBody == null || myBody.getCoreSegmentsAmount() <= 1)
            {
                calculateDefaultBody();
                return;
            }

            // Template is saved and the skeleton separated before either end moves, then completed
            // again afterwards; positionLabels runs, positionAdornments does not.
            java.util.ArrayList template = myBody.getTemplate();
            myBody.separateSceleton();
            if (updateStart)
            {
                updateOneEnd(true, myStartIsVertex);
            }

            if (updateEnd)
            {
                updateOneEnd(false, myEndIsVertex);
            }

            myBody.completeBody(template);
            positionLabels();
        }

        /// <summary>
        /// Re-anchors one end of the body. The far point of the first or last core segment is kept
        /// fixed and that segment's outer point is replaced by a point on the attached vertex or
        /// edge.
        /// </summary>
        private void updateOneEnd(bool atStart, bool endIsVertex)
        {
            // The temporary 1x1 vertex sits at the kept point of the end segment; without an end
            // segment there is nothing to move.
            com.tormera.modules.nlayout.graph.Vertex endVertex = createEndPointVertex(atStart);
            if (endVertex == null)
            {
                return;
            }

            com.tormera.modules.nlayout.graph.Graph parentGraph = getParentGraph();
            parentGraph.addDummyVertex(endVertex);
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine coreSegment;
            if (atStart)
            {
                coreSegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myBody.getFirstCoreSegment();
            }
            else
            {
                coreSegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myBody.getLastCoreSegment();
            }

            // For a vertex end, a dummy edge is routed from the vertex to the kept point and its
            // outer point is copied into this body's segment.
            if (endIsVertex)
            {
                com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl dummyEdge;
                if (atStart)
                {
                    dummyEdge = new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(null, (com.tormera.modules.nlayout.graph.Vertex)myStart, endVertex, null);
                }
                else
                {
                    dummyEdge = new com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl(null, endVertex, (com.tormera.modules.nlayout.graph.Vertex)myEnd, null);
                }

                parentGraph.addDummyEdge(dummyEdge);
                dummyEdge.calculateDefaultBody();
                com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine dummySegment = null;
                if (atStart)
                {
                    dummySegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)dummyEdge.getBody().getFirstCoreSegment();
                    // At the start the out point is replaced, at the end the in point.
                    coreSegment.setOutPoint(dummySegment.getOutPoint());
                }
                else
                {
                    dummySegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)dummyEdge.getBody().getLastCoreSegment();
                    coreSegment.setInPoint(dummySegment.getInPoint());
                }
            }
            else
            {
                // For an edge end, the nearest point on the attached edge to the kept point
                // becomes the new outer point; when none is found the segment stays as it was.
                java.awt.Point closestPoint = null;
                if (atStart)
                {
                    closestPoint = findClosestPointOnEdge((com.tormera.modules.nlayout.graph.SimpleEdge)myStart, endVertex.getPositionTo(null));
                    if (closestPoint != null)
                    {
                        coreSegment.setOutPoint(closestPoint);
                    }
                }
                else
                {
                    closestPoint = findClosestPointOnEdge((com.tormera.modules.nlayout.graph.SimpleEdge)myEnd, endVertex.getPositionTo(null));
                    if (closestPoint != null)
                    {
                        coreSegment.setInPoint(closestPoint);
                    }
                }
            }

            // The temporary end vertex is removed on every path after it was added.
            parentGraph.deleteStar(endVertex.getId());
        }

        /// <summary>
        /// Places a zero-size vertex where the attached edge comes nearest to the centre of the
        /// vertex end. Example: bounds (10,20,40,30) give centre (30,35), which is then projected
        /// onto the edge.
        /// </summary>
        private com.tormera.modules.nlayout.graph.Vertex createDummyVertex()
        {
            // The vertex end is myStart when the start flag is set, else myEnd; the other end is
            // cast to SimpleEdge.
            com.tormera.modules.nlayout.graph.Vertex vertex = (!myStartIsVertex ? (com.tormera.modules.nlayout.graph.Vertex)myEnd : (com.tormera.modules.nlayout.graph.Vertex)myStart);
            com.tormera.modules.nlayout.graph.SimpleEdge edge = (!myStartIsVertex ? (com.tormera.modules.nlayout.graph.SimpleEdge)myStart : (com.tormera.modules.nlayout.graph.SimpleEdge)myEnd);
            java.awt.Rectangle bounds = (vertex != null ? vertex.getBounds() : null);
            java.awt.Point origin = new java.awt.Point(0, 0);
            java.awt.Point position = origin;
            if (bounds != null)
            {
                // Falls back to (0,0) when the vertex has no bounds or the edge yields no closest
                // point.
                position = findClosestPointOnEdge(edge, new java.awt.Point(bounds.x + bounds.width / 2, bounds.y + bounds.height / 2));
                if (position == null)
                {
                    position = origin;
                }
            }

            return new com.tormera.modules.impl.nlayout.graph.VertexImpl(null, new java.awt.Point(position), new java.awt.Dimension(0, 0));
        }

        /// <summary>
        /// Returns null when the needed core segment is missing. At the start it uses the first
        /// segment's in point, and at the end the last segment's out point.
        /// </summary>
        private com.tormera.modules.nlayout.graph.Vertex createEndPointVertex(bool atStart)
        {
            java.awt.Point endPoint = null;
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine firstSegment, lastSegment;
            if (atStart)
            {
                firstSegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myBody.getFirstCoreSegment();
                if (firstSegment != null)
                {
                    endPoint = firstSegment.getInPoint();
                }
            }
            else
            {
                lastSegment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myBody.getLastCoreSegment();
                if (lastSegment != null)
                {
                    endPoint = lastSegment.getOutPoint();
                }
            }

            return (endPoint != null ? new com.tormera.modules.impl.nlayout.graph.VertexImpl(null, endPoint, new java.awt.Dimension(1, 1)) : null);
        }

        /// <summary>
        /// Returns null for a null edge or for an edge whose body is still empty after one attempt
        /// to route it.
        /// </summary>
        private java.awt.Point findClosestPointOnEdge(com.tormera.modules.nlayout.graph.SimpleEdge edge, java.awt.Point controlPoint)
        {
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor actor;
            java.awt.Point result;
            if (edge == null)
            {
                result = null;
            }
            else
            {
                // An attached edge without a body is routed on demand so there are segments to
                // project onto.
                if (edge.bodyIsEmpty())
                {
                    edge.calculateDefaultBody();
                }

                if (edge.bodyIsEmpty())
                {
                    result = null;
                }
                else
                {
                    // The actor receives only line segments, and its result stays null if none of
                    // them is valid.
                    actor = new com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl.ClosestPointActor(this, edge, controlPoint);
                    edge.getBody().processSegments(actor);
                    result = (java.awt.Point)actor.getResult();
                }
            }

            return result;
        }

        /// <summary>
        /// Projects point onto the segment from its out point to its in point. The projection is
        /// written into closestPoint and the distance is returned.
        /// </summary>
        private double calculateClosestPoint(java.awt.Point point, com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine segment, java.awt.Point closestPoint)
        {
            com.tormera.modules.nlayout.geometry.PlaneSegment planeSegment = new com.tormera.modules.nlayout.geometry.PlaneSegment(segment.getOutPoint(), segment.getInPoint());
            return planeSegment.calculateClosestPointOnSegment(point, closestPoint);
        }

        /// <summary>
        /// Segment visitor that keeps the nearest projection of a control point over all line
        /// segments of an edge. It then pulls that point away from the edge's outer ends.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
        public class ClosestPointActor : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private java.awt.Point myCurClosestPoint;
            private double myCurMinDistance;
            /// <summary>
            /// The first and last core segments of the scanned edge, compared by Equals in
            /// filterClosestPoint; null when the edge has no body.
            /// </summary>
            private readonly com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine myFirstCoreSegment;
            private readonly com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine myLastCoreSegment;
            private com.tormera.modules.impl.nlayout.graph.SemiEdgeImpl myOwner;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.awt.Point myCurControlPoint;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly com.tormera.modules.nlayout.graph.SimpleEdge myCurEdge;

            /// <summary>
            /// Only non-null segments of the line type are passed to doAction, which relies on this
            /// for its EdgeSegmentLine cast.
            /// </summary>
            public virtual bool checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment edgeSegment)
            {
                return edgeSegment != null && edgeSegment.getType() == com.tormera.modules.nlayout.graph.edge.EdgeSegment_Fields.esLine;
            }

            public virtual void doAction(java.util.Iterator segs, com.tormera.modules.nlayout.graph.edge.EdgeSegment edgeSegment)
            {
                if (!edgeSegment.isValid())
                {
                    return;
                }

                Debug.logMe(new java.lang.StringBuffer().append("\n edge segment under  prcession = \n").append(edgeSegment).ToString(), false);
                java.awt.Point candidate = new java.awt.Point(0, 0);
                // A new candidate point is created for every segment, so a stored closest point is
                // never overwritten by a later projection.
                double distance = myOwner.calculateClosestPoint(myCurControlPoint, (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)edgeSegment, candidate);
                if (distance < myCurMinDistance)
                {
                    myCurMinDistance = distance;
                    myCurClosestPoint = candidate;
                }

                Debug.logMe(new java.lang.StringBuffer().append("myInternalCurClosestPoint before filering is = ").append(myCurClosestPoint).ToString(), false);
                Debug.logMe(new java.lang.StringBuffer().append("myInternalCurMinDistance before filering is = ").append(myCurMinDistance).ToString(), false);
                // Filtering runs after every segment, but it only acts when the current segment is
                // the first or last core segment.
                filterClosestPoint(edgeSegment);
                Debug.logMe(new java.lang.StringBuffer().append("\nmyInternalCurClosestPoint after filering is = ").append(myCurClosestPoint).ToString(), false);
                Debug.logMe(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("myInternalCurMinDistance after filering is = ").append(myCurMinDistance).ToString()).append("\n\n").ToString(), false);
            }

            public virtual object getResult()
            {
                return myCurClosestPoint;
            }

            /// <summary>
            /// Moves the running closest point from the outer quarter of the first or last core
            /// segment to the quarter mark. The stored distance is recomputed, so later segments
            /// compare against the moved point.
            /// </summary>
            private void filterClosestPoint(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                Debug.logMe("\n\t filtering ..... ", false);
                Debug.logMe(new java.lang.StringBuffer().append("\n\t incimoing segment = ").append(segment).ToString(), false);
                Debug.logMe(new java.lang.StringBuffer().append("\n\t first segment = ").append(myFirstCoreSegment).ToString(), false);
                Debug.logMe(new java.lang.StringBuffer().append("\n\t lastsegment = ").append(myLastCoreSegment).ToString(), false);
                if (segment.Equals(myFirstCoreSegment))
                {
                    Debug.logMe("\n\t segment is detected to be the first line segment", false);
                    double realDist = com.tormera.modules.nlayout.geometry.GraphicalUtil.distance(myFirstCoreSegment.getOutPoint(), myCurClosestPoint);
                    double optDist = myFirstCoreSegment.getLength() * 0.25;
                    Debug.logMe(new java.lang.StringBuffer().append("\n\t realDist = ").append(realDist).ToString(), false);
                    Debug.logMe(new java.lang.StringBuffer().append("\n\t optDist = ").append(optDist).ToString(), false);
                    // Example: a first segment from (0,0) to (100,0) with closest point (10,0)
                    // gives realDist 10, under optDist 25, so the point becomes (25,0).
                    if (realDist < optDist)
                    {
                        myCurClosestPoint = com.tormera.modules.nlayout.geometry.PlaneSegment.getPointOnSegment(myFirstCoreSegment.getOutPoint(), myFirstCoreSegment.getInPoint(), 0.25);
                        myCurMinDistance = com.tormera.modules.nlayout.geometry.GraphicalUtil.distance(myCurControlPoint, myCurClosestPoint);
                    }
                }

                if (segment.Equals(myLastCoreSegment))
                {
                    Debug.logMe("\n\t segment is detected to be the last line segment", false);
                    double realDist = com.tormera.modules.nlayout.geometry.GraphicalUtil.distance(myLastCoreSegment.getInPoint(), myCurClosestPoint);
                    double optDist = myLastCoreSegment.getLength() * 0.25;
                    Debug.logMe(new java.lang.StringBuffer().append("\n\t realDist = ").append(realDist).ToString(), false);
                    Debug.logMe(new java.lang.StringBuffer().append("\n\t optDist = ").append(optDist).ToString(), false);
                    if (realDist < optDist)
                    {
                        // For the last segment, the mark is 75% of the way from its out point, a
                        // quarter of the length back from its in point.
                        myCurClosestPoint = com.tormera.modules.nlayout.geometry.PlaneSegment.getPointOnSegment(myLastCoreSegment.getOutPoint(), myLastCoreSegment.getInPoint(), 0.75);
                        myCurMinDistance = com.tormera.modules.nlayout.geometry.GraphicalUtil.distance(myCurControlPoint, myCurClosestPoint);
                    }
                }
            }

            public ClosestPointActor(SemiEdgeImpl owner, com.tormera.modules.nlayout.graph.SimpleEdge curEdge, java.awt.Point curControlPoint)
            {
                myOwner = owner;
                myCurEdge = curEdge;
                myCurControlPoint = curControlPoint;
                myCurClosestPoint = null;
                // Large starting minimum, so any smaller distance found on the first valid segment
                // replaces it.
                myCurMinDistance = 2.147483647E9;
                myFirstCoreSegment = (myCurEdge.getBody() != null ? (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myCurEdge.getBody().getFirstCoreSegment() : null);
                myLastCoreSegment = (myCurEdge.getBody() != null ? (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)myCurEdge.getBody().getLastCoreSegment() : null);
            }
        }
    }
}
