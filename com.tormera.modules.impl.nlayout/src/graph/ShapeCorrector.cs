/*
 * Moves rectangles off overlapping shapes: edge labels along their guide segment, and vertex
 * bounds around a growing obstacle box. Both paths test candidate positions with
 * getIntersectedShapes. It gathers the bounds of sibling vertices and of all edge labels that hit
 * a rectangle, and an empty result means the spot is free. Label placement walks stepped points
 * between a segment end and its centre. Vertex placement walks a RectangleStepper around the union
 * of the overlapped boxes, enlarging that box and retrying up to 100 times. The given rectangles
 * are changed in place.
 */
using System;
using System.Drawing;

namespace com.tormera.modules.impl.nlayout.graph {
    /// <summary>
    /// Holds only static helpers.
    /// </summary>
    public abstract class ShapeCorrector
    {
        /// <summary>
        /// Moves shape in place to the first stepped spot near the guide segment where it overlaps
        /// nothing, trying two offsets per spot; if none is free it ends at the segment centre.
        /// </summary>
        public static void correctShape(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.geometry.PlaneSegment guideSegment, java.awt.Rectangle shape, com.tormera.modules.nlayout.graph.edge.Label edgeLabel)
        {
            if (guideSegment == null || !guideSegment.isValid() || edgeLabel == null || shape == null)
            {
                return;
            }

            java.awt.Point start = guideSegment.getStartPoint();
            java.awt.Point end = guideSegment.getEndPoint();
            // A zero product, for a horizontal or vertical guide, counts as positive.
            bool positiveSlope = (start.x - end.x) * (start.y - end.y) >= 0;
            java.awt.Point center = com.tormera.modules.nlayout.geometry.PlaneSegment.getSegmentCenter(start, end);
            // Candidate points are taken every 8 units along the walked half of the segment.
            int step = 8;
            com.tormera.modules.impl.nlayout.util.operation.PlaneSegmentStepper stepper = null;
            // Affixment group 1 walks from the start towards the centre. Group 4 walks from the
            // centre towards the start here and from the centre towards the end in the second
            // pass. Group 2 walks only from the end towards the centre.
            if (edgeLabel.getAffixmentGroup() == 1)
            {
                stepper = new com.tormera.modules.impl.nlayout.util.operation.PlaneSegmentStepper(start, center, step);
            }

            if (edgeLabel.getAffixmentGroup() == 4)
            {
                stepper = new com.tormera.modules.impl.nlayout.util.operation.PlaneSegmentStepper(center, start, step);
            }

            // Only the direct successors of the graph itself are checked as vertex obstacles.
            Hierarchy hierarchy = new Hierarchy(parentGraph.vertices());
            java.util.ArrayList siblings = hierarchy.getDirectSuccessors(parentGraph.getId());
            java.awt.Point point;
            if (stepper != null)
            {
                while (stepper.hasNext())
                {
                    point = (java.awt.Point)stepper.next();
                    placeShapeNearPoint(shape, point, positiveSlope, true);
                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, siblings).size() == 0)
                    {
                        return;
                    }

                    placeShapeNearPoint(shape, point, positiveSlope, false);
                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, siblings).size() == 0)
                    {
                        return;
                    }
                }
            }

            // The second pass gets a new stepper only for groups 2 and 4; other groups reach it
            // with the stepper left from the first pass, or null.
            if (edgeLabel.getAffixmentGroup() == 2)
            {
                stepper = new com.tormera.modules.impl.nlayout.util.operation.PlaneSegmentStepper(end, center, step);
            }

            if (edgeLabel.getAffixmentGroup() == 4)
            {
                stepper = new com.tormera.modules.impl.nlayout.util.operation.PlaneSegmentStepper(center, end, step);
            }

            if (stepper != null)
            {
                while (stepper.hasNext())
                {
                    point = (java.awt.Point)stepper.next();
                    placeShapeNearPoint(shape, point, positiveSlope, true);
                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, siblings).size() == 0)
                    {
                        return;
                    }

                    placeShapeNearPoint(shape, point, positiveSlope, false);
                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, siblings).size() == 0)
                    {
                        return;
                    }
                }
            }

            // Used when no stepped spot is free, or when the group picks no stepper at all.
            placeShapeNearPoint(shape, center, positiveSlope, true);
        }

        /// <summary>
        /// Sets shape's corner 3 units diagonally from point in each axis. Example: point (100,50),
        /// a 20x10 shape, positive slope and first variant give x=103, y=37.
        /// </summary>
        private static void placeShapeNearPoint(java.awt.Rectangle shape, java.awt.Point point, bool positiveSlope, bool firstVariant)
        {
            int gap = 3;
            // The two variants place the box on opposite diagonal sides of the point, and which
            // diagonal pair is used depends on the slope sign.
            if (positiveSlope)
            {
                if (firstVariant)
                {
                    shape.x = point.x + gap;
                    shape.y = point.y - shape.height - gap;
                }
                else
                {
                    shape.x = point.x - shape.width - gap;
                    shape.y = point.y + gap;
                }
            }
            else if (firstVariant)
            {
                shape.x = point.x - shape.width - gap;
                shape.y = point.y - shape.height - gap;
            }
            else
            {
                shape.x = point.x + gap;
                shape.y = point.y + gap;
            }
        }

        /// <summary>
        /// Always passes true for containerIsResizable, so the parent's bounds never limit the
        /// moves.
        /// </summary>
        public static java.awt.Rectangle correctShape(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.Vertex vertexToCorrect, com.tormera.modules.nlayout.identification.GraphElementId parentShapeId)
        {
            if (vertexToCorrect == null)
            {
                return null;
            }

            java.awt.Rectangle bounds = vertexToCorrect.getBounds();
            return correctRectShape(parentGraph, bounds, vertexToCorrect, parentShapeId, true);
        }

        /// <summary>
        /// The parent id comes from the vertex's own parent, and containerIsResizable decides
        /// whether the parent's bounds limit the moves.
        /// </summary>
        public static java.awt.Rectangle correctShape(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.Vertex correctedVertex, bool containerIsResizable)
        {
            if (correctedVertex == null)
            {
                return null;
            }

            return correctRectShape(parentGraph, correctedVertex.getBounds(), correctedVertex, com.tormera.modules.impl.nlayout.graph.GraphUtil.getElementId(correctedVertex.getParent()), containerIsResizable);
        }

        /// <summary>
        /// Moves bounds in place away from its sibling vertices and edge labels and returns it. If
        /// nothing overlaps from the start it comes back unchanged.
        /// </summary>
        private static java.awt.Rectangle correctRectShape(com.tormera.modules.nlayout.graph.Graph graph, java.awt.Rectangle bounds, com.tormera.modules.nlayout.graph.Vertex owner, com.tormera.modules.nlayout.identification.GraphElementId parentId, bool containerIsResizable)
        {
            Debug.logMe(new java.lang.StringBuffer().append("ShapeCorrector:: correctRectShape() - called for owner ").append(owner).ToString(), false);
            int margin = 15;
            java.awt.Rectangle parentBounds = null;
            // Moves are limited to the parent's bounds only for a non-resizable parent vertex
            // found in the graph; top-level shapes and resizable containers are not limited.
            if (parentId == null || parentId.Equals(graph.getId()) || containerIsResizable)
            {
                parentBounds = null;
            }
            else
            {
                com.tormera.modules.nlayout.graph.Vertex parent = graph.getVertex(parentId);
                if (parent != null)
                {
                    parentBounds = parent.getBounds();
                }
            }

            if (parentId == null)
            {
                parentId = graph.getId();
            }

            // A missing parent id stands for the graph itself, so top-level vertices are compared
            // with each other.
            Hierarchy hierarchy = new Hierarchy(graph.vertices());
            java.util.ArrayList siblings = hierarchy.getDirectSuccessors(parentId);
            if (siblings == null)
            {
                return bounds;
            }

            // The owner is removed from its own sibling list so it never counts as overlapping
            // itself.
            com.tormera.modules.nlayout.geometry.ListUtil.remove(siblings, owner);
            java.util.ArrayList intersected = getIntersectedShapes(graph, bounds, owner, siblings);
            if (intersected.size() == 0)
            {
                return bounds;
            }

            // The first obstacle is the union of all overlapped boxes grown by the 15 margin.
            java.awt.Rectangle obstacle = com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(intersected);
            enlarge(obstacle, margin);
            sbyte startSide = 13;
            sbyte endSide = 13;
            // Each attempt walks around the obstacle. If no free spot is found, every box hit on
            // the way is merged into the obstacle, which makes the next lap wider.
            for (int attempt = 0; attempt < 100; attempt++)
            {
                // The obstacle is clipped to non-negative coordinates, and the stepper's end side
                // code is then switched. Example: x=-5 and width 40 become x=0 and width 35.
                if (obstacle.x < 0)
                {
                    obstacle.width = obstacle.width + obstacle.x;
                    obstacle.x = 0;
                    endSide = 17;
                }

                if (obstacle.y < 0)
                {
                    obstacle.height = obstacle.height + obstacle.y;
                    obstacle.y = 0;
                    endSide = 17;
                }

                // Steps of 10 units around the obstacle, with at most 101 points per attempt.
                com.tormera.modules.impl.nlayout.util.operation.RectangleStepper stepper = new com.tormera.modules.impl.nlayout.util.operation.RectangleStepper(obstacle, 10, startSide, endSide, true);
                java.util.ArrayList obstacles = new java.util.ArrayList();
                for (int step = 0; stepper.hasNext() && step <= 100; step++)
                {
                    java.awt.Point point = (java.awt.Point)stepper.next();
                    // Each point moves bounds according to the side the stepper is on, and the new
                    // spot is then checked for overlaps.
                    moveShapeToPoint(stepper.getCurSide(), bounds, point, parentBounds);
                    java.util.ArrayList overlapped = getIntersectedShapes(graph, bounds, owner, siblings);
                    if (overlapped.size() == 0)
                    {
                        Debug.logMe(new java.lang.StringBuffer().append("ShapeCorrector:: correctShape() - finishing: vertex ").append(owner).ToString(), false);
                        return bounds;
                    }

                    // A hit box is reported to the stepper so it can skip past it, and it is kept
                    // for growing the obstacle.
                    java.awt.Rectangle overlappedBox = com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(overlapped);
                    enlarge(overlappedBox, margin);
                    stepper.avoidObstacle(bounds.getSize(), overlappedBox);
                    obstacles.add(overlappedBox);
                }

                java.awt.Rectangle surrounding = com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(obstacles);
                enlarge(surrounding, margin);
                // The grown obstacle is written back into obstacle, which the next attempt walks
                // around.
                com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(obstacle, surrounding, obstacle);
            }

            Debug.logMe(new java.lang.StringBuffer().append("ShapeCorrector:: correctRectShape() - strange finishing : owner ").append(owner).ToString(), false);
            // After 100 attempts bounds is returned at the last spot tried.
            return bounds;
        }

        /// <summary>
        /// Side codes 14 and 16 put the shape's top-left corner on point. Codes 18 and 12 put its
        /// bottom-right corner there, clamped to non-negative coordinates, and any other code
        /// leaves the location alone.
        /// </summary>
        private static void moveShapeToPoint(sbyte side, java.awt.Rectangle shape, java.awt.Point point, java.awt.Rectangle parentBounds)
        {
            java.awt.Point oldLocation = new java.awt.Point(shape.x, shape.y);
            if (side == 14 || side == 16)
            {
                shape.x = point.x;
                shape.y = point.y;
            }
            else if (side == 18 || side == 12)
            {
                shape.x = java.lang.Math.max(0, point.x - shape.width);
                // Example: point (30,40) with a 50x20 shape gives x=max(0,-20)=0 and y=20.
                shape.y = java.lang.Math.max(0, point.y - shape.height);
            }

            // A move that would leave the parent's bounds is undone.
            if (parentBounds != null && !com.tormera.modules.nlayout.geometry.BoxInfo.boxLiesInBox(parentBounds, shape))
            {
                shape.x = oldLocation.x;
                shape.y = oldLocation.y;
            }
        }

        /// <summary>
        /// Grows the box by margin on every side. Example with 15: (100,100,40,20) becomes
        /// (85,85,70,50).
        /// </summary>
        private static void enlarge(java.awt.Rectangle box, int margin)
        {
            box.x = box.x - margin;
            box.y = box.y - margin;
            box.width = box.width + margin * 2;
            box.height = box.height + margin * 2;
        }

        /// <summary>
        /// Returns the intersecting rectangles, not the elements. It checks the listed vertices and
        /// the labels of every semi and simple edge in the graph, and null entries or null bounds
        /// are skipped.
        /// </summary>
        public static java.util.ArrayList getIntersectedShapes(com.tormera.modules.nlayout.graph.Graph parentGraph, java.awt.Rectangle bounds, object boundsOwner, java.util.ArrayList shouldNotBeOverlapped)
        {
            java.util.ArrayList result = new java.util.ArrayList();
            java.awt.Rectangle shapeBounds;
            com.tormera.modules.nlayout.graph.Vertex vertex;
            for (int index = 0; index < shouldNotBeOverlapped.size(); index++)
            {
                vertex = (com.tormera.modules.nlayout.graph.Vertex)shouldNotBeOverlapped.get(index);
                if (vertex == null)
                {
                    continue;
                }

                // Skips the owner itself and, for a vertex owner, any vertex it reports as a
                // vertical relative.
                if (boundsOwner != null && (vertex.Equals(boundsOwner) || boundsOwner is com.tormera.modules.nlayout.graph.Vertex && ((com.tormera.modules.nlayout.graph.Vertex)boundsOwner).isElementVerticalRelative(vertex.getId())))
                {
                    continue;
                }

                shapeBounds = vertex.getBounds();
                if (shapeBounds == null)
                {
                    continue;
                }

                if (com.tormera.modules.nlayout.geometry.BoxInfo.boxesIntersect(bounds, shapeBounds))
                {
                    result.add(shapeBounds);
                }
            }

            java.util.Iterator edges = new com.tormera.modules.impl.nlayout.util.operation.Iterators(parentGraph.semiEdges(), parentGraph.simpleEdges());
            java.util.Iterator labels;
            com.tormera.modules.nlayout.graph.edge.Label label;
            while (edges.hasNext())
            {
                labels = ((com.tormera.modules.impl.nlayout.graph.EdgeImpl)edges.next()).getLabelsIterator();
                if (labels == null)
                {
                    continue;
                }

                while (labels.hasNext())
                {
                    label = (com.tormera.modules.nlayout.graph.edge.Label)labels.next();
                    if (label == null || label.Equals(boundsOwner))
                    {
                        continue;
                    }

                    // Labels are compared by their native bounds, and a label that is the owner is
                    // skipped.
                    shapeBounds = ((com.tormera.modules.impl.nlayout.graph.edge.LabelImpl)label).getNativeBounds();
                    if (shapeBounds == null)
                    {
                        continue;
                    }

                    if (com.tormera.modules.nlayout.geometry.BoxInfo.boxesIntersect(bounds, shapeBounds))
                    {
                        result.add(shapeBounds);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the corrected rectangle to the vertex and reports whether its position or size
        /// was written.
        /// </summary>
        public static bool correctVertexShape(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.Vertex vertex, bool ignoreParentSize)
        {
            if (vertex == null)
            {
                return false;
            }

            bool changed = false;
            // When ignoreParentSize is true, the parent's bounds do not limit the moves.
            java.awt.Rectangle corrected = correctShape(parentGraph, vertex, ignoreParentSize);
            if (!corrected.getLocation().Equals(vertex.getPositionTo(null)))
            {
                vertex.setPosition(corrected.x, corrected.y);
                changed = true;
            }

            if (corrected.width != vertex.getWidth() && corrected.height != vertex.getHeight())
            {
                vertex.setSize(corrected.width, corrected.height);
                changed = true;
            }

            return changed;
        }
    }
}
