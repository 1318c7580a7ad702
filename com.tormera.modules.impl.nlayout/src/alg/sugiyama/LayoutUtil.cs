/*
 * Shifts a group of vertices and edges by one offset and measures the rectangle covering them, so
 * whole components can be moved after their boxes are packed.
 */
using java.util;

using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

using Rectangle = java.awt.Rectangle;
using Point = java.awt.Point;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
public abstract class LayoutUtil {
  /// <summary>
  /// Either iterator may be null and is then skipped; a vertex at (5,8) moved by (10,-3) ends at
  /// (15,5), while each edge shifts itself.
  /// </summary>
  public static void applyParallelTranslation(Iterator vertices, Iterator simpleEdges, Point movement)
  {
    if (vertices != null)
    {
      while (vertices.hasNext())
      {
        Vertex vertex = (Vertex) vertices.next();
        Point newPosition = vertex.getPositionTo(null);
        vertex.setPosition(newPosition.x + movement.x, newPosition.y + movement.y);
      }
    }
    if (simpleEdges != null)
    {
      while (simpleEdges.hasNext())
      {
        Edge edge = (Edge) simpleEdges.next();
        edge.applyParallelTranslation(movement);
      }
    }
  }
  public static Rectangle getGraphElementsCumulativeShape(Iterator vertices, Iterator simpleEdges) {
    Rectangle elementsBounds = null;
    if (vertices != null)
    {
      while (vertices.hasNext())
      {
        Rectangle bounds = ((Vertex) vertices.next()).getBounds();
        if (elementsBounds == null)
        {
          elementsBounds = bounds;
        }
        else
        {
          BoxInfo.joinBoxes(elementsBounds, bounds, elementsBounds);
        }
      }
    }
    // Edge boxes only widen a box started from vertices, so with no vertices the result is null
    // even when edges are given.
    if (simpleEdges != null && elementsBounds != null)
    {
      while (simpleEdges.hasNext())
      {
        BoxInfo.joinBoxes(elementsBounds, ((Edge) simpleEdges.next()).getBounds(), elementsBounds);
      }
    }
    return elementsBounds;
  }
}
}
