/*
 * Builds and maintains orthogonal edge routes, made of horizontal and vertical line segments,
 * between vertex boxes of a layout graph. A default body comes either from a hierarchical route
 * next to another hierarchical edge that ends at the target vertex, or from a guide line between
 * the two vertex boxes split into axis-aligned legs. Edits through bend and movePoint reshape the
 * existing lines in place. After each change, validateSceleton joins consecutive lines of one
 * direction and falls back to the edge's default body on a diagonal, and cutIntersections trims
 * lines that run into the end or start box or cross each other. The class keeps no state of its
 * own beyond constants; every method works on the edge body passed in.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/graph/edge/EdgeRepresentation;")]
    public class OrthogonalEdgeRepresentationUtil : EdgeRepresentation {
        /// <summary>
        /// Segments whose getType() equals this value are treated as lines by validateSceleton, the
        /// backward search in bend and cutIntersections; segments of other types are skipped there.
        /// </summary>
        private const int LINE_SEGMENT_TYPE = 5;
        /// <summary>
        /// Side and corner selectors that are only handed on to BoxInfo and getNextFreeAttachPoint;
        /// no arithmetic is done on them in this class.
        /// </summary>
        private const sbyte SIDE_BOTTOM = 12;
        private const sbyte SIDE_RIGHT = 14;
        private const sbyte CORNER_TOP_RIGHT = 15;
        private const sbyte SIDE_TOP = 16;
        private const sbyte SIDE_LEFT = 18;
        /// <summary>
        /// Values compared with TwoBoxPositionalRelationship.getCase() in
        /// calculateOrthogonalSegments; any other case gives an empty segment list for a guide line
        /// that is not axis-aligned.
        /// </summary>
        private const int CASE_VERTICAL = 1;
        private const int CASE_MIXED = 2;

        //--------------------------------------------------------- Imp ----------------------------------------------------------------------
        public virtual void validateSceleton(com.tormera.modules.nlayout.graph.Edge edge) {
            Debug.logMe("OrthERU:: validateSceleton in: \n " + edge, false);
            // A null edge or an empty body leaves nothing to check, so the body is returned
            // untouched.
            if(edge == null || edge.bodyIsEmpty())
                {return;}
            bool shouldBeMerged = false;
            // These codes form a small state machine that holds the direction of the last kept
            // line; it starts with no direction, so the first line can never be merged.
            const sbyte horizontalCode = 1;
            const sbyte verticalCode = 2;
            const sbyte noDirectionCode = 4;
            sbyte segmentDirectionCode = noDirectionCode;
            bool isVertical; // this segment is vertical
            bool isHorizontal;// this segment is horizontal
            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
            java.util.Iterator segments = body.segments();
            com.tormera.modules.nlayout.graph.edge.EdgeSegment segment;
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line;
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine prevLine = null;
            // One pass over the body through its iterator: null entries are removed, and each line
            // is either kept as prevLine or folded into it.
            while(segments.hasNext()) {
                segment = (com.tormera.modules.nlayout.graph.edge.EdgeSegment)segments.next();
                if(segment == null) {
                    // Removing through the iterator keeps the walk valid and leaves only real
                    // segments for later index-based access.
                    segments.remove();
                    continue;
                }
                // Non-line segments are skipped without resetting the direction or prevLine, so
                // lines on both sides of such a segment can still be merged.
                if(segment.getType() != LINE_SEGMENT_TYPE)
                    {continue;}
                line = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)segment;
                // check is segment orthogonal or no??
                // if not - abort
                isVertical = line.isVertical();
                isHorizontal = line.isHorizontal();
                // A line that is neither vertical nor horizontal cannot be part of an orthogonal
                // route.
                bool isDiagonal = !isVertical && !isHorizontal;
                // The edge rebuilds its own default body, and the pass stops at once instead of
                // going on with the old segments.
                if(isDiagonal) {
                    edge.calculateDefaultBody();
                    return;
                }
                // The merge flag is decided fresh for each line.
                shouldBeMerged = false;
                // store segment direction
                switch(segmentDirectionCode) {
                case noDirectionCode :
                    if(isVertical)
                        {segmentDirectionCode = verticalCode;}
                    else if(isHorizontal)
                        {segmentDirectionCode = horizontalCode;}
                    break;
                case verticalCode :
                    if(isHorizontal)
                        {segmentDirectionCode = horizontalCode;}
                    else
                        {shouldBeMerged = true;}
                    break;
                case horizontalCode :
                    if(isVertical)
                        {segmentDirectionCode = verticalCode;}
                    else
                        {shouldBeMerged = true;}
                    break;
                }
                // prevLine takes over this line's in point, so the single prevLine now covers both
                // stretches; the absorbed line is removed through the iterator.
                if(shouldBeMerged && prevLine != null) {
                    // merge this line with  prev
                    prevLine.setInPoint(line.getInPoint());
                    segments.remove();
                }
                else {
                    prevLine = line;
                }
            }
            Debug.logMe("OrthERU::validateSceleton out: \n " + edge, false);
        }
        /// <summary>
        /// Tries a hierarchical route first, then the guide-line route, then stores the result and
        /// trims it with reduceBody.
        /// </summary>
        public virtual void calculateDefaultBody(com.tormera.modules.nlayout.graph.SimpleEdge edge) {
            if (edge == null) { return; }
            java.util.ArrayList segments = null;
            // calculateHierarchicalBody returns null when no route of that kind can be built,
            // which sends the edge to the general route below.
            if (edge.isHierarchical()) {
                segments = calculateHierarchicalBody(edge);
            }
            if(segments == null) {
                // calculate edgesInput between boxes
                segments = new java.util.ArrayList();
                // The relative position of the start and end vertex bounds decides which leg
                // layout calculateOrthogonalSegments uses.
                TwoBoxPositionalRelationship p = new TwoBoxPositionalRelationship(edge.getStartVertex().getBounds(),
                                                                                  edge.getEndVertex().getBounds());
                com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine guideLine = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationAuxiliaryUtils.calculateGuideLine(edge);
                com.tormera.modules.nlayout.geometry.ListUtil.addAll(segments, calculateOrthogonalSegments(guideLine, p));
            }
            // The body must be set before reduceBody, because reduceBody reads it back from the
            // edge to separate it and cut intersections.
            edge.setBody(segments);
            reduceBody(edge);
        }
        /// <summary>
        /// Splits line segmentNo at bendPoint into three orthogonal legs and reconnects the nearest
        /// earlier line. Returns false for null input, a negative index, an empty body or an
        /// invalid line. Returns true after either the split or a fall back to the default body.
        /// </summary>
        public virtual bool bend(com.tormera.modules.nlayout.graph.Edge edge, java.awt.Point bendPoint, int segmentNo) {
            if(edge == null || bendPoint == null || segmentNo < 0)
                {return false;}
            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
            if(body == null || body.isEmpty())
                {return false;}
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getSegmentWithNo(segmentNo);
            if(line == null || !line.isValid()) {
                return false;
            }
            // The line's out point is its start: lines run from out point to in point, and
            // consecutive lines share in and out points.
            java.awt.Point outPoint = line.getOutPoint();
            java.awt.Point lPoint;
            java.awt.Point gPoint;
            // Example with a vertical line from (10,0) to (10,100) bent at (40,50): lPoint is
            // (40,0) and gPoint is (10,50). The route becomes (40,0) to (40,50) to (10,50), then
            // the shortened line (10,50) to (10,100), and the previous line now ends at (40,0).
            if(isVerticalLine(line)) {
                lPoint = new java.awt.Point(bendPoint.x, outPoint.y);
                gPoint = new java.awt.Point(outPoint.x, bendPoint.y);
            }
            else if(isHorizontalLine(line)) {
                lPoint = new java.awt.Point(outPoint.x, bendPoint.y);
                gPoint = new java.awt.Point(bendPoint.x, outPoint.y);
            }
            else {
                // A diagonal line cannot be bent orthogonally, so the whole body is recomputed and
                // the call still counts as done.
                edge.calculateDefaultBody();
                return true;
            }
            // Each new segment gets its own copy of bendPoint instead of the caller's Point
            // object.
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine segL = new EdgeSegmentLineImpl(lPoint, new java.awt.Point(bendPoint));
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine segG = new EdgeSegmentLineImpl(new java.awt.Point(bendPoint), gPoint);
            line.setOutPoint(new java.awt.Point(gPoint));
            // Both inserts use the same index, so segL ends up first, then segG, then the
            // shortened original line.
            body.addSegment(segmentNo, segG);
            body.addSegment(segmentNo, segL);
            if(segmentNo > 0) {
                // Walks back to the closest line-type segment, skipping other segment types, and
                // moves its end to lPoint so the route stays connected. For segment 0 no earlier
                // segment is changed.
                for(int i = segmentNo - 1; i >= 0; i--) {
                    com.tormera.modules.nlayout.graph.edge.EdgeSegment prevSeg = body.getSegmentWithNo(i);
                    if(prevSeg.getType() == LINE_SEGMENT_TYPE) {
                        ((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)prevSeg).setInPoint(new java.awt.Point(lPoint));
                        break;
                    }
                }
            }

            // The cleanup order matters: validateSceleton joins same-direction neighbours created
            // by the bend, mergeCollinearSegments repeats the join over core segments, and
            // reduceBody then trims box entries and self-crossings.
            validateSceleton(edge);
            mergeCollinearSegments(body);
            reduceBody(edge);
            return true;
        }
        /// <summary>
        /// Moves the joint between line movedElementNo-1 and line movedElementNo to actionPoint,
        /// shifting each of the two lines sideways so it keeps its orientation, and reconnects the
        /// lines beyond them. Returns true if at least one of the two lines was valid and moved.
        /// </summary>
        public virtual bool movePoint(com.tormera.modules.nlayout.graph.Edge edge,
                                      java.awt.Point actionPoint,
                                      int movedElementNo) {
            // Null input, an empty body or a negative index leaves the edge unchanged and returns
            // false.
            if(edge == null || edge.bodyIsEmpty() || actionPoint == null || movedElementNo < 0)
                {return false;}
            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();

            // если элемент на который нажали - это сегмент, то нужно изменить
            // строчки, в кот есть это сегмент
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine prevOrigLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getSegmentWithNo(movedElementNo - 2);
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine origLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getSegmentWithNo(movedElementNo - 1);
            // origLine ends at the moved joint and nextOrigLine starts there; prevOrigLine and
            // origNextLine are the neighbours that must be reattached.
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine nextOrigLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getSegmentWithNo(movedElementNo);
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine origNextLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getSegmentWithNo(movedElementNo + 1);
            bool result = false;
            // Example: A runs vertically from (10,0) to (10,50), and B runs horizontally from
            // (10,50) to (80,50). Dragging to (30,70) sets A's out x to 30 and ends A at (30,70).
            // B's in y becomes 70 and B starts at (30,70). The previous line is made to end at A's
            // out point, and the next line is made to start at B's in point.
            if(origLine != null && origLine.isValid()) {
                java.awt.Point origOutPoint = origLine.getOutPoint();
                // Only the coordinate across the line is changed, so a vertical line stays
                // vertical and a horizontal one stays horizontal.
                if(origLine.isVertical()) {
                    origOutPoint.x = actionPoint.x;
                }
                else if(origLine.isHorizontal()) {
                    origOutPoint.y = actionPoint.y;
                }
                origLine.setInPoint(new java.awt.Point(actionPoint));
                // With no earlier segment, the moved line is the first one, and the edge updates
                // its start attachment instead.
                if(prevOrigLine == null) {
                    edge.updateStart();
                }
                else {
                    prevOrigLine.setInPoint(new java.awt.Point(origLine.getOutPoint()));
                }
                result = true;
            }
            // Mirrors the block above for the line that leaves the joint, with updateEnd used when
            // no later segment exists.
            if(nextOrigLine != null && nextOrigLine.isValid()) {
                java.awt.Point nextOrigInPoint = nextOrigLine.getInPoint();
                if(nextOrigLine.isVertical()) {
                    nextOrigInPoint.x = actionPoint.x;
                }
                else if(nextOrigLine.isHorizontal()) {
                    nextOrigInPoint.y = actionPoint.y;
                }
                nextOrigLine.setOutPoint(new java.awt.Point(actionPoint));
                if(origNextLine == null) {
                    edge.updateEnd();
                }
                else {
                    origNextLine.setOutPoint(new java.awt.Point(nextOrigLine.getInPoint()));
                }
                result = true;
            }
            // Cleanup runs even when nothing moved. cutIntersections is called with useOldBody
            // true, so the body is not separated and no template is restored around the cut.
            validateSceleton(edge);
            cutIntersections(edge, true);
            return result;
        }
        /// <summary>
        /// Goes through the separating path of cutIntersections: it takes the body template,
        /// separates the skeleton, cuts, then completes the body from the template.
        /// </summary>
        public virtual void reduceBody(com.tormera.modules.nlayout.graph.Edge edge) {
            cutIntersections(edge, false);
        }

        /***************************************************************************/

        public virtual int getDefaultCoreSegmentsAmount() {
            int result = 1;
            return result;
        }

        /// <summary>
        /// Builds four lines that leave one side of the start vertex near the chosen corner and
        /// come back on the adjacent side. The result is returned but not stored on the edge.
        /// Returns null for a null edge or start vertex.
        /// </summary>
        public virtual java.util.ArrayList calculateDefaultBodyForLoop(com.tormera.modules.nlayout.graph.SimpleEdge edge) {
            if (edge == null) { return null; }
            com.tormera.modules.nlayout.graph.Vertex startNode = edge.getStartVertex();
            if (startNode == null) { return null; }

            java.util.ArrayList segments = new java.util.ArrayList();

            //box to place the loop around
            java.awt.Rectangle b = startNode.getBounds();
            //corner at which the loop should be shown .. topright for now
            java.awt.Point corner = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(b, CORNER_TOP_RIGHT);
            //determine points where the loop begins by finding to free places on sides
            java.awt.Point p1 = getNextFreeAttachPoint(startNode, corner.y, SIDE_RIGHT, false);
            // move the point a bit away from the edge
            p1.y -= com.ms.vjsharp.util.Utilities.doubleToInt(b.height * 0.05);
            java.awt.Point p2 = getNextFreeAttachPoint(startNode, corner.x, SIDE_TOP, false);
            // move the point a bit away from the edge
            p2.x -= com.ms.vjsharp.util.Utilities.doubleToInt(b.width * 0.05);

            //determin the larger gap
            int hLength = java.lang.Math.max(corner.y - p1.y, corner.x - p2.x) + 10;

            // complete turn
            java.awt.Point p3 = new java.awt.Point(p1.x + hLength, p1.y);
            // p3 and p4 push out from p1 and p2 by hLength, and p5 joins their coordinates, so the
            // route p1, p3, p5, p4, p2 uses only horizontal and vertical legs.
            java.awt.Point p4 = new java.awt.Point(p2.x, p2.y + hLength);
            java.awt.Point p5 = new java.awt.Point(p3.x, p4.y);

            // The shared joints are copied, so no Point object is handed to two segments.
            segments.add(new EdgeSegmentLineImpl(p1, p3));
            segments.add(new EdgeSegmentLineImpl(new java.awt.Point(p3), p5));
            segments.add(new EdgeSegmentLineImpl(new java.awt.Point(p5), p4));
            segments.add(new EdgeSegmentLineImpl(new java.awt.Point(p4), p2));

            return segments;
        }

        /// <summary>
        /// Finds a point on side sideNo that keeps at least minDistance from the intervals other
        /// incident edges already occupy on that side, starting at guideCoordinate. The direction
        /// flag selects the search order: true scans toward larger coordinates and false toward
        /// smaller ones.
        /// </summary>
        public virtual java.awt.Point getNextFreeAttachPoint(
                                        com.tormera.modules.nlayout.graph.Vertex vertex,
                                        int guideCoordinate,
                                        sbyte sideNo,
                                        bool direction) {
            java.awt.Rectangle box = vertex.getBounds();
            com.tormera.modules.nlayout.geometry.LineSegment side = com.tormera.modules.nlayout.geometry.BoxInfo.getSideLine(box, sideNo);
            // collect all segments which intersect the side
            java.util.ArrayList busySegments = collectBusySegments(vertex, box, sideNo);
            // add penetrated sides
            busySegments.add(0, new com.tormera.modules.nlayout.geometry.LineSegment(side.getMin()));
            // The entries built from the side's min and max bracket the sorted busy list, so a
            // scan in either direction always meets an end of the side.
            busySegments.add(new com.tormera.modules.nlayout.geometry.LineSegment(side.getMax()));

            float sideLength = side.getLength();
            // minDistance is twice the parallel-edge spacing for this side length, and invIndent
            // is half of it but never less than 1. The candidate starts invIndent before the guide
            // and is returned invIndent past the gap's start.
            float minDistance = com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager.getParallelEdgesDistanceValue(sideLength)*2;
            float invIndent = java.lang.Math.max(1f, minDistance/2);
            // Example with guide 50, minDistance 10 and invIndent 5: newGuide starts at 45. Busy
            // interval [48,55] starts below 50, so newGuide becomes 55. Interval [60,62] starts
            // only 5 past 55, so newGuide becomes 62. The side-end entry at 100 is 38 away, so the
            // point at 67 is returned.
            if (direction) {
                int newGuide = com.ms.vjsharp.util.Utilities.floatToInt(guideCoordinate - invIndent);
                //find free interval
                for(int i=0; i < busySegments.size(); i++) {
                    com.tormera.modules.nlayout.geometry.LineSegment segment = (com.tormera.modules.nlayout.geometry.LineSegment)busySegments.get(i);
                    if(segment.getMax() < guideCoordinate)
                        {continue;}

                    // An interval that covers the guide, or that starts too close to the
                    // candidate, pushes the candidate to that interval's end.
                    if(segment.getMin() < guideCoordinate)
                        {newGuide = com.ms.vjsharp.util.Utilities.floatToInt(segment.getMax());}
                    else if(segment.getMin()-newGuide < minDistance)
                        {newGuide = com.ms.vjsharp.util.Utilities.floatToInt(segment.getMax());}
                    else
                        {return com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(box, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(newGuide + invIndent));}
                }
                // If no gap was found before the list ran out, the side's maximum end is used.
                return com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(box,
                                                                                        sideNo,
                                                                                        com.ms.vjsharp.util.Utilities.floatToInt(side.getMax()));
            }
            else {
                // Mirror image of the branch above: it scans from the last interval down, skips
                // intervals starting above the guide, and returns newGuide - invIndent, with the
                // side's minimum as the fallback.
                int newGuide = com.ms.vjsharp.util.Utilities.floatToInt(guideCoordinate + invIndent);
                //find free interval
                for(int i=busySegments.size()-1; i >= 0; i--) {
                    com.tormera.modules.nlayout.geometry.LineSegment segment = (com.tormera.modules.nlayout.geometry.LineSegment)busySegments.get(i);
                    if(segment.getMin() > guideCoordinate)
                        {continue;}

                    if(segment.getMax() > guideCoordinate)
                        {newGuide = com.ms.vjsharp.util.Utilities.floatToInt(segment.getMin());}
                    else if(newGuide - segment.getMax() < minDistance)
                        {newGuide = com.ms.vjsharp.util.Utilities.floatToInt(segment.getMin());}
                    else
                        {return com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(box, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(newGuide - invIndent));}
                }
                return com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(box,
                                                                                        sideNo,
                                                                                        com.ms.vjsharp.util.Utilities.floatToInt(side.getMin()));
            }
        }

        private java.util.ArrayList collectBusySegments(com.tormera.modules.nlayout.graph.Vertex vertex, java.awt.Rectangle box, sbyte sideNo) {
            // Collect all edge segments which intersect the side of box.
            // If two or more such parts are found, then they are sorted by projections along the side and
            // returned in the form of sequence.
            com.tormera.modules.nlayout.identification.GraphElementId vertexId = vertex.getId();
            // Every simple edge incident to the vertex in its parent graph is examined.
            java.util.ArrayList edges = ((com.tormera.modules.nlayout.graph.GraphElement)vertex).getParentGraph().getIncidentSimpleEdges(vertexId);
            java.util.ArrayList segments = new java.util.ArrayList();
            //constat indent
            int FINAL_INDENT = 2;
            for(int i=0; i<edges.size(); i++) {
                com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge)edges.get(i);
                java.util.ArrayList attaches = new java.util.ArrayList();
                com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
                if(body != null) {
                    // An edge that both starts and ends at this vertex adds both of its attach
                    // segments.
                    if(edge.startsWith(vertexId)) {
                        attaches.add(body.getStartAttachSegment());
                    }
                    if(edge.endsWith(vertexId)) {
                        attaches.add(body.getEndAttachSegment());
                    }
                }
                if(attaches.size() == 0)
                    {continue;}

                for(int j=0; j < attaches.size(); j++) {
                    com.tormera.modules.nlayout.geometry.PlaneSegment[] cuttedParts = (com.tormera.modules.nlayout.geometry.PlaneSegment[])attaches.get(j);
                    if(cuttedParts == null)
                        {continue;}

                    for(int ii=0; ii < cuttedParts.Length; ii++) {
                        com.tormera.modules.nlayout.geometry.PlaneSegment planeSegment = cuttedParts[ii];
                        // A piece counts as busy if either endpoint lies on the side within a
                        // tolerance of 2.
                        if(com.tormera.modules.nlayout.geometry.BoxInfo.pointBelongToSide(box, sideNo, planeSegment.getStartPoint(), FINAL_INDENT)
                                || com.tormera.modules.nlayout.geometry.BoxInfo.pointBelongToSide(box, sideNo, planeSegment.getEndPoint(), FINAL_INDENT)) {
                            segments.add(planeSegment);
                        }
                        // else if some close
                        else {
                            // Otherwise the piece counts if the integer average of its endpoint
                            // distances to the side is below 10. For example, 3 and 16 give 9,
                            // which is kept, and 6 and 16 give 11, which is dropped.
                            int current1 = com.tormera.modules.nlayout.geometry.BoxInfo.calculateDistance(box,sideNo,planeSegment.getStartPoint());
                            int current2 = com.tormera.modules.nlayout.geometry.BoxInfo.calculateDistance(box,sideNo,planeSegment.getEndPoint());
                            int current = (current1+current2)/2;
                            if(current < FINAL_INDENT*5) {
                                segments.add(planeSegment);
                            }
                        }
                    }
                }
            }
            // Only the pieces' projections onto the side's varying coordinate are returned,
            // sorted, which is the form getNextFreeAttachPoint scans.
            java.util.ArrayList sortedSegments = com.tormera.modules.impl.nlayout.util.operation.SortCenter.sortSegments(com.tormera.modules.nlayout.geometry.PlaneSegment.getProjections(segments, com.tormera.modules.nlayout.geometry.BoxInfo.getSideVariableCoordinate(sideNo)));

            return sortedSegments;
        }

        /***************************************************************************/

        private java.util.ArrayList calculateOrthogonalSegments(com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine guideLine, TwoBoxPositionalRelationship p) {
            // Turns a guide line from start box to end box into orthogonal legs according to the
            // boxes' relative position. Invalid or null input gives an empty list.
            java.util.ArrayList segments = new java.util.ArrayList();
            if(guideLine == null || !guideLine.isValid() || p == null || !p.isValid())
                {return segments;}
            java.awt.Point mayBeSegBegin = guideLine.getOutPoint();
            java.awt.Point mayBeSegEnd = guideLine.getInPoint();
            // A guide line that is already vertical or horizontal is returned as the only segment,
            // as the same object.
            if(mayBeSegBegin.x == mayBeSegEnd.x || mayBeSegBegin.y == mayBeSegEnd.y) {
                segments.add(guideLine);
                return segments;
            }
            switch(p.getCase()) {
                case CASE_VERTICAL:
                    int startSideCenter = com.tormera.modules.nlayout.geometry.BoxInfo.getSideConstantCoordinateValue(p.getStartBox(), p.getStartAttachSide());
                    int endSideCenter = com.tormera.modules.nlayout.geometry.BoxInfo.getSideConstantCoordinateValue(p.getEndBox(), p.getEndAttachSide());
                    // Example: start side at 100 and end side at 300 give middle 200. With a
                    // vertical start side, begin (100,40) and end (300,90), the route is (100,40),
                    // (200,40), (200,90), (300,90).
                    int middle = (startSideCenter + endSideCenter)/2;
                    java.awt.Point middlePoint1;
                    java.awt.Point middlePoint2;
                    if(com.tormera.modules.nlayout.geometry.BoxInfo.sideIsVertical(p.getStartAttachSide())) {
                        middlePoint1 = new java.awt.Point(middle, mayBeSegBegin.y);
                        middlePoint2 = new java.awt.Point(middle, mayBeSegEnd.y);
                    }
                    else {
                        middlePoint1 = new java.awt.Point(mayBeSegBegin.x, middle);
                        middlePoint2 = new java.awt.Point(mayBeSegEnd.x, middle);
                    }
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(mayBeSegBegin), middlePoint1));
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(middlePoint1), middlePoint2));
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(middlePoint2), new java.awt.Point(mayBeSegEnd)));
                    break;
                case CASE_MIXED:
                    // find middle
                    java.awt.Rectangle startBox = p.getStartBox();
                    // right and bottom are true only when the end box lies wholly beyond the start
                    // box's right or bottom edge.
                    bool right = p.getEndBox().x > (startBox.x+startBox.width);
                    bool bottom = p.getEndBox().y > (startBox.y+startBox.height);
                    int middleXCoordinate = startBox.x + startBox.width/2;
                    // The horizontal offset of the start point from the start box's centre shifts
                    // the height of the crossing leg; the sign flips when right and bottom differ.
                    int differenceX = (middleXCoordinate-mayBeSegBegin.x)*((right == bottom)?1:-1);
                    // With the start point inside the box width, the proportion stays between 0.1
                    // and 0.9. Example: box x 0, width 100, begin x 25, right equal to bottom: the
                    // offset is 25 and the proportion is 0.7. With begin y 100 and end y 300, d is
                    // 240, so the legs go vertical, then horizontal at y 240, then vertical.
                    double differenceXProportion = ((double)differenceX)/startBox.width*0.8+0.5;
                    int d = com.ms.vjsharp.util.Utilities.doubleToInt(mayBeSegBegin.y*(1-differenceXProportion) + mayBeSegEnd.y*differenceXProportion);
                    java.awt.Point p1 = new java.awt.Point(mayBeSegBegin.x, d);
                    java.awt.Point p2 = new java.awt.Point(mayBeSegEnd.x,d);
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(mayBeSegBegin), p1));
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(p1), p2));
                    segments.add(new EdgeSegmentLineImpl(new java.awt.Point(p2), new java.awt.Point(mayBeSegEnd)));
                    break;
                // Other cases add nothing, so the caller receives an empty list.
                default :
                    break;
            }
            return segments;
        }

        // this method removes all edges segment if it has intersections with other.
        private void cutIntersections(com.tormera.modules.nlayout.graph.Edge edge, bool useOldBody) {
            // Repeats full scans until one pass changes nothing. Each change cuts the body at a
            // box entry or at a self-crossing and removes the segments beyond the cut, then
            // restarts the scan, because indices have shifted.
            if(edge == null || edge.bodyIsEmpty())
                {return;}
            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
            java.util.ArrayList oldBody = null;
            // getTemplate is read before separateSceleton so completeBody can rebuild the body's
            // remaining parts from it after cutting.
            if(!useOldBody) {
                // for useOldBody = false - the body is separated and alighned a bit
                oldBody = body.getTemplate();
                body.separateSceleton();
            }
            com.tormera.modules.nlayout.graph.edge.EdgeSegment segment;
            EdgeSegmentLineImpl line;
            EdgeSegmentLineImpl line2;
            java.awt.Rectangle startBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getStart());
            java.awt.Rectangle endBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getEnd());
            bool reduced = true;
            while(reduced) {
                reduced = false;
                for(int i=0; i < body.getSegmentsAmount(); i++) {
                    segment = body.getSegmentWithNo(i);
                    if(segment == null || !segment.isValid() || segment.getType() != LINE_SEGMENT_TYPE)
                        {continue;}
                    line = (EdgeSegmentLineImpl)segment;
                    // A line that runs into the end box is ended at the crossing, and every
                    // segment after it is removed.
                    java.awt.Point intersectionWithEnd = getBoxIntersection(endBox, line, true);
                    if(intersectionWithEnd != null) {
                        line.setInPoint(new java.awt.Point(intersectionWithEnd));
                        body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment(i+1, body.getSegmentsAmount()-1));
                        reduced = true;
                        break;
                    }
                    // A line that runs into the start box is started at the crossing, and every
                    // segment before it is removed.
                    java.awt.Point intersectionWithStart = getBoxIntersection(startBox, line, false);
                    if(intersectionWithStart != null) {
                        line.setOutPoint(new java.awt.Point(intersectionWithStart));
                        body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment(i-1, 0));
                        reduced = true;
                        break;
                    }
                    // Later lines are tested from the last one backward, so the farthest crossing
                    // with line i is found first and the largest loop is cut away.
                    for(int j=body.getSegmentsAmount()-1; j > i; j--) {
                        segment = body.getSegmentWithNo(j);
                        if(segment == null || !segment.isValid() || segment.getType() != LINE_SEGMENT_TYPE)
                            {continue;}
                        line2 = (EdgeSegmentLineImpl)segment;
                        java.awt.Point inter = EdgeRepresentationAuxiliaryUtils.getEdgeSegmentIntersectionUtil(line, line2, i, j);
                        if(inter == null)
                            {continue;}

                        // Если найдено пересечение, то отсекается все лишнее
                        line.setInPoint(new java.awt.Point(inter));
                        line2.setOutPoint(new java.awt.Point(inter));
                        // Both lines are clipped to the shared crossing point and the segments
                        // between them are removed.
                        body.removeSegments(new com.tormera.modules.nlayout.geometry.LineSegment(j-1, i+1));
                        reduced = true;
                        break;
                    }
                    if(reduced) {
                        break;
                    }
                }
            }

            // The template is only taken on the separating path, so only that path restores it.
            if(oldBody != null)
                {body.completeBody(oldBody);}
        }
        /// <summary>
        /// A null line counts as neither vertical nor horizontal.
        /// </summary>
        private bool isVerticalLine(com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line) {
            return (line != null && line.isVertical()) ? true : false;
        }
        private bool isHorizontalLine(com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line) {
            return (line != null && line.isHorizontal()) ? true : false;
        }
        /// <summary>
        /// Merges one pair per call and repeats until a pass finds no pair, because each merge
        /// removes a segment and ends that pass's iteration.
        /// </summary>
        private void mergeCollinearSegments(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody sceleton) {
            if(sceleton == null)
                {return;}
            while(mergeNextCollinearPair(sceleton)) {}
        }
        /// <summary>
        /// Only core lines that are exactly one of vertical or horizontal are tracked. Diagonal and
        /// zero-length lines are skipped without resetting tube, so same-direction lines on both
        /// sides of them are also joined.
        /// </summary>
        private bool mergeNextCollinearPair(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody sceleton) {
            bool result = false;
            java.util.Iterator iter = sceleton.coreSegments();
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line = null;
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine tube = null;
            bool tempDir = false;
            bool tubeDirection = false;
            while(iter.hasNext()) {
                line = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)iter.next();
                bool vert = isVerticalLine(line);
                bool horiz =  isHorizontalLine(line);
                if(vert != horiz) {
                    tempDir = isVerticalLine(line);
                    if(tube != null && tubeDirection == tempDir) {
                        tube.setInPoint(line.getInPoint());
                        result = true;
                        break;
                    }
                    else {
                        tube = line;
                        tubeDirection = tempDir;
                    }
                }
            }
            // The absorbed line is removed after the iteration has ended, not through the
            // iterator.
            if(result) {
                sceleton.removeSegment(line);
            }
            return result;
        }
        /// <summary>
        /// Returns the point where the line crosses a side of rect, or null. maybeIntInEnd chooses
        /// which end of the line is tested against the span between two crossings.
        /// </summary>
        private java.awt.Point getBoxIntersection(java.awt.Rectangle rect, EdgeSegmentLineImpl line, bool maybeIntInEnd) {
            if(rect == null)
                {return null;}
            com.tormera.modules.nlayout.geometry.PlaneSegment boxedLine = new com.tormera.modules.nlayout.geometry.PlaneSegment(line.getOutPoint(), line.getInPoint());
            java.util.ArrayList intersections = getSideIntersections(boxedLine, rect);
            if(intersections == null || intersections.size() == 0)
                {return null;}
            int segindent = 2;
            for(java.util.Iterator iter = intersections.iterator(); iter.hasNext(); ) {
                java.awt.Point intersection = (java.awt.Point)iter.next();
                // Crossings off the segment beyond tolerance 2, or those for which
                // line.pointDealsWithEnds is true, are discarded.
                if(!boxedLine.pointBelongToSegment(intersection, segindent) || line.pointDealsWithEnds(intersection)) {
                    iter.remove();
                }
            }
            if(intersections.size() == 0)
                {return null;}
            // With one crossing left, it is the answer. With two, the choice depends on whether
            // the selected line end lies between them.
            bool interSectionIsUnique = intersections.size() == 1;
            java.awt.Point p1 = (java.awt.Point)intersections.get(0);
            if(interSectionIsUnique)
                {return p1;}
            java.awt.Point p2 = (java.awt.Point)intersections.get(1);
            // For the end box this tests the line's out point, and for the start box its in point.
            // If that point lies between the crossings, the second crossing is returned, otherwise
            // the first.
            java.awt.Point mightBeSegEnd = maybeIntInEnd ? line.getOutPoint() : line.getInPoint();
            if(com.tormera.modules.nlayout.geometry.PlaneSegment.pointBelongToSegment(mightBeSegEnd, p1, p2, segindent)) {
                return line.pointDealsWithEnds(p2) ? null : p2;
            }
            return line.pointDealsWithEnds(p1) ? null : p1;
        }
        private java.util.ArrayList getSideIntersections(com.tormera.modules.nlayout.geometry.PlaneSegment line, java.awt.Rectangle rect) {
            // Any line that is not horizontal is tested against the bottom and top sides, and a
            // horizontal line against left and right. The list holds zero to two points.
            if(rect == null || line == null || !line.isValid()) {
                return null;
            }
            java.util.ArrayList intsArray = new java.util.ArrayList();
            com.tormera.modules.nlayout.geometry.PlaneSegment[] cS = new com.tormera.modules.nlayout.geometry.PlaneSegment[2];
            bool isHorizontal = line.isHorizontal();
            // getCrossing expects its horizontal segment first, so the argument order swaps with
            // the line's orientation.
            if(isHorizontal) {
                cS[0] = com.tormera.modules.nlayout.geometry.BoxInfo.getSide(rect, SIDE_LEFT);
                cS[1] = com.tormera.modules.nlayout.geometry.BoxInfo.getSide(rect, SIDE_RIGHT);
            }
            else {
                cS[0] = com.tormera.modules.nlayout.geometry.BoxInfo.getSide(rect, SIDE_BOTTOM);
                cS[1] = com.tormera.modules.nlayout.geometry.BoxInfo.getSide(rect, SIDE_TOP);
            }
            java.awt.Point intersection;
            for(int i=0; i < 2; i++) {
                if(isHorizontal) {
                    intersection = getCrossing(line, cS[i]);
                }
                else {
                    intersection = getCrossing(cS[i], line);
                }
                if(intersection != null) {
                    intsArray.add(intersection);
                }
            }
            return intsArray;
        }
        /// <summary>
        /// Takes x from vert's start and y from horiz's start, and returns that point only if it
        /// lies within both segments' projections. Example: horiz (0,5)-(10,5) and vert (4,0)-(4,8)
        /// give (4,5).
        /// </summary>
        private java.awt.Point getCrossing(com.tormera.modules.nlayout.geometry.PlaneSegment horiz, com.tormera.modules.nlayout.geometry.PlaneSegment vert) {
            com.tormera.modules.nlayout.geometry.LineSegment xSeg = horiz.getXProjection();
            com.tormera.modules.nlayout.geometry.LineSegment ySeg = vert.getYProjection();
            java.awt.Point inter = new java.awt.Point(vert.getStartPoint().x, horiz.getStartPoint().y);
            return ySeg.pointBelongToSegment(inter.y) && xSeg.pointBelongToSegment(inter.x) ? inter : null;
        }

        /// <summary>
        /// Finds the first incident edge that is hierarchical, ends at the target vertex and has
        /// core segments. A point taken from its last core line anchors the new route. Returns null
        /// when there is no graph, no such edge or no point.
        /// </summary>
        private java.util.ArrayList calculateHierarchicalBody(com.tormera.modules.nlayout.graph.SimpleEdge edge) {
            com.tormera.modules.nlayout.graph.Vertex targetVertex = edge.getEndVertex();
            com.tormera.modules.nlayout.graph.Graph graph = ((com.tormera.modules.nlayout.graph.GraphElement)targetVertex).getParentGraph();
            if (graph == null) { return null; }

            // all simple edges where the vertex is
            java.util.ArrayList arrivedEdges = graph.getIncidentSimpleEdges(((com.tormera.modules.nlayout.graph.GraphElement)targetVertex).getId());
            // if hasn't no edge
            if (com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.arrayIsEmpty(arrivedEdges))
                {return null;}

            // finds which edge that loops back to the vertex and the number of lines in it
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine loopingLastLine = null;
            int numLines = 0;
            // The scan stops at the first matching edge, so a later match is never used.
            for(int i = 0; i < arrivedEdges.size(); i++) {
                com.tormera.modules.nlayout.graph.SimpleEdge aEdge = (com.tormera.modules.nlayout.graph.SimpleEdge)arrivedEdges.get(i);
                com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = aEdge.getBody();
                if (aEdge.isHierarchical()
                     && targetVertex.Equals(((com.tormera.modules.nlayout.graph.Edge)aEdge).getEnd())
                     && body != null
                     && body.coreSegments().hasNext()) {
                    //it gets the last core segment of the looped edge
                    loopingLastLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)body.getLastCoreSegment();
                    //it gets the number of lines of the looped edge
                    numLines = body.getCoreSegmentsAmount();
                    break;
                }
            }
            if(loopingLastLine == null)
                {return null;}

            // size of side x and y of vertex
            // The point at which edge ends is located in the center
            // If the end point is immediately preceded by the several segments, then their junction is the
            // end point.
            java.awt.Point prevPointOfEdge = (numLines <= 1) ?
                    com.tormera.modules.nlayout.geometry.GraphicalUtil.center(loopingLastLine.getOutPoint(), loopingLastLine.getInPoint()) :
                    new java.awt.Point(loopingLastLine.getOutPoint());
            if (prevPointOfEdge == null)
                {return null;}
            // ys and ayt hold the x spans of the source and target vertices, and xs and axt hold
            // their y spans.
            com.tormera.modules.nlayout.graph.Vertex sourceVertex = edge.getStartVertex();
            //the vertex's bounds
            com.tormera.modules.nlayout.geometry.LineSegment   ys = new com.tormera.modules.nlayout.geometry.LineSegment(sourceVertex.getX(),
                                                                                                                                   sourceVertex.getX()+sourceVertex.getWidth());
            com.tormera.modules.nlayout.geometry.LineSegment   xs = new com.tormera.modules.nlayout.geometry.LineSegment(sourceVertex.getY(),
                                                                                                                                   sourceVertex.getY()+sourceVertex.getHeight());
            com.tormera.modules.nlayout.geometry.LineSegment  ayt = new com.tormera.modules.nlayout.geometry.LineSegment(targetVertex.getX(),
                                                                                                                                  targetVertex.getX()+targetVertex.getWidth());
            com.tormera.modules.nlayout.geometry.LineSegment axt = new com.tormera.modules.nlayout.geometry.LineSegment(targetVertex.getY(),
                                                                                                                                   targetVertex.getY()+targetVertex.getHeight());
            // When the anchor's x falls inside the target's x span, the spans are passed so that
            // ls1 and lsb1 cover x and ls2 and lsb2 cover y; otherwise the roles are swapped.
            bool horiz = ayt.pointBelongToSegment(prevPointOfEdge.x);
            return calculateHierarchicalSegments(prevPointOfEdge, horiz, horiz != true ? xs : ys, horiz != true ? ys : xs, horiz != true ? axt : ayt, horiz != true ? ayt : axt);
        }

        /// <summary>
        /// Produces one, three or four orthogonal legs around point, using ls1/ls2 for the source
        /// spans and lsb1/lsb2 for the target spans. createPoint maps each coordinate pair back to
        /// x and y according to orient.
        /// </summary>
        private java.util.ArrayList calculateHierarchicalSegments(java.awt.Point point, bool orient, com.tormera.modules.nlayout.geometry.LineSegment ls1, com.tormera.modules.nlayout.geometry.LineSegment ls2,
                                 com.tormera.modules.nlayout.geometry.LineSegment lsb1, com.tormera.modules.nlayout.geometry.LineSegment lsb2) {
            bool ort;
            java.util.ArrayList list = new java.util.ArrayList();
            // pc and pco are the point's two coordinates, as read by BoxInfo.getPointCoordinate
            // with orient and with its negation.
            int pc = com.tormera.modules.nlayout.geometry.BoxInfo.getPointCoordinate(point,orient);
            int pco = com.tormera.modules.nlayout.geometry.BoxInfo.getPointCoordinate(point,orient^true);
            // arrowDirs is true when lsb2.getDistance(pco) and ls2.getDistance(pco) have opposite
            // signs.
            bool arrowDirs = com.tormera.modules.nlayout.geometry.GraphicalUtil.sign(lsb2.getDistance(pco))*(com.tormera.modules.nlayout.geometry.GraphicalUtil.sign(ls2.getDistance(pco))) < 0;
            bool xsIntersectP = ls1.pointBelongToSegment(pc);
            // With opposite signs and pc inside ls1, a single straight leg at pc joins the near
            // ends of the two spans. It runs from ls2's max to lsb2's min when the source span
            // lies wholly before the target span, and from ls2's min to lsb2's max otherwise.
            if(arrowDirs && xsIntersectP) {
                if(ls2.getMax() < lsb2.getMin()) {
                    list.add(new EdgeSegmentLineImpl(new java.awt.Point(pc, com.ms.vjsharp.util.Utilities.floatToInt(ls2.getMax())), new java.awt.Point(pc, com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMin()))));
                }else
                    list.add(new EdgeSegmentLineImpl(new java.awt.Point(pc, com.ms.vjsharp.util.Utilities.floatToInt(ls2.getMin())), new java.awt.Point(pc, com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMax()))));
                return list;
            }
            // ort records whether the source span ends before the target span begins; it picks the
            // target end used by p4.
            ort = ls2.getMax() < lsb2.getMin();
            if(!arrowDirs && xsIntersectP) {
                java.awt.Point p1 = createPoint(com.ms.vjsharp.util.Utilities.floatToInt(ls1.getMin()),
                                           com.ms.vjsharp.util.Utilities.floatToInt(ls2.getCenter()), orient);
                // p2 lies 30 units before the smaller of ls1's and lsb1's minimum, so the route
                // passes outside both spans on that axis.
                java.awt.Point p2 = createPoint(com.ms.vjsharp.util.Utilities.floatToInt(java.lang.Math.min(ls1.getMin(), lsb1.getMin())) - 30,
                                           com.tormera.modules.nlayout.geometry.BoxInfo.getPointCoordinate(p1,orient^true), orient);
                java.awt.Point p3 = createPoint(com.tormera.modules.nlayout.geometry.BoxInfo.getPointCoordinate(p2,orient), pco, orient);

                java.awt.Point p4 = !ort ? createPoint(pc, com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMin()), orient) :
                                           createPoint(pc, com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMax()), orient);
                list.add(new EdgeSegmentLineImpl(p1, p2));
                list.add(new EdgeSegmentLineImpl(new java.awt.Point(p2), p3));
                list.add(new EdgeSegmentLineImpl(new java.awt.Point(p3), new java.awt.Point(point)));
                list.add(new EdgeSegmentLineImpl(new java.awt.Point(point), p4));
                return list;
            }
            // Otherwise three legs are built, each ending at the span end nearer pco. Example: ls2
            // [100,160] with pco 300 gives d1 160, since 140 is less than 200.
            int d1 = (java.lang.Math.abs(ls2.getMax()-pco) < java.lang.Math.abs(ls2.getMin()-pco)) ? com.ms.vjsharp.util.Utilities.floatToInt(ls2.getMax()) :
                                                                                                     com.ms.vjsharp.util.Utilities.floatToInt(ls2.getMin());
            int d2 = (java.lang.Math.abs(lsb2.getMax()-pco) < java.lang.Math.abs(lsb2.getMin()-pco)) ? com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMax()) :
                                                                                                       com.ms.vjsharp.util.Utilities.floatToInt(lsb2.getMin());
            java.awt.Point keyPoint = createPoint(com.ms.vjsharp.util.Utilities.floatToInt(ls1.getCenter()), d1, orient);
            java.awt.Point fPoint = createPoint(com.tormera.modules.nlayout.geometry.BoxInfo.getPointCoordinate(keyPoint,orient), pco, orient);
            java.awt.Point lastPoint = createPoint(pc, d2, orient);
            list.add(new EdgeSegmentLineImpl(keyPoint,fPoint));
            list.add(new EdgeSegmentLineImpl(new java.awt.Point(fPoint), new java.awt.Point(point)));
            list.add(new EdgeSegmentLineImpl(new java.awt.Point(point), lastPoint));
            return list;
        }

        /// <summary>
        /// orient true yields (coordinate, otherCoordinate) as x and y, and false swaps them, so
        /// one routine serves both axes.
        /// </summary>
        private java.awt.Point createPoint(int coordinate, int otherCoordinate, bool orient) {
            java.awt.Point res = orient == true ? new java.awt.Point(coordinate, otherCoordinate) :
                                                  new java.awt.Point(otherCoordinate, coordinate);
            return res;
        }

        // ------------------------- EdgeRepresentation implementation -------------
        public override string ToString() {
            string s = "Orthogonal";
            return s;
        }

        public OrthogonalEdgeRepresentationUtil():base() {
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions ("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags (4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            object obj = base.MemberwiseClone();
            return (object)((object)obj);
        }
    }
}
