/*
 * Each compass resize handle's prepareRects keeps the previous rectangle in oldRect and then
 * computes a new one with ResizeRects.resize. That call gets the node bounds, the size limits and
 * the mouse position, and moves only the edges named by the handle's direction. Corner handles
 * move two edges and side handles move one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  /// <summary>
  /// Moves the edges a handle owns to the mouse, keeping the opposite edges fixed and the size
  /// within the node's minimum and maximum.
  /// </summary>
  internal class ResizeRects
  {
    public static Rectangle resize(Rectangle b, Size min, Size max, MouseEventArgs evt,
                                   bool left, bool top, bool right, bool bottom)
    {
      // Edges that are not moved keep their values from b, so the opposite side stays fixed.
      int x1 = b.Left, y1 = b.Top, x2 = b.Right, y2 = b.Bottom;
      // Example with b from 0 to 100, minimum width 20 and maximum width 200. Mouse X 95 gives
      // max(min(95, 80), -100) = 80, keeping the width at 20. Mouse X -150 gives -100, a width of
      // 200.
      if (left)
        x1 = Math.Max(Math.Min(evt.X, x2 - min.Width), x2 - max.Width);
      // The right edge is limited the same way from the fixed left edge: x1 + min.Width at least,
      // x1 + max.Width at most.
      if (right)
        x2 = Math.Min(Math.Max(evt.X, x1 + min.Width), x1 + max.Width);
      if (top)
        y1 = Math.Max(Math.Min(evt.Y, y2 - min.Height), y2 - max.Height);
      if (bottom)
        y2 = Math.Min(Math.Max(evt.Y, y1 + min.Height), y1 + max.Height);
      // The result is rebuilt from the four edges.
      return Rectangle.FromLTRB(x1, y1, x2, y2);
    }
  }

  public partial class NResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      // oldRect keeps the rectangle from the previous mouse event before rect is recomputed.
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, false, true, false, false);
    }
  }

  public partial class NEResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, false, true, true, false);
    }
  }

  public partial class EResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, false, false, true, false);
    }
  }

  public partial class SEResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, false, false, true, true);
    }
  }

  public partial class SResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, false, false, false, true);
    }
  }

  public partial class SWResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      // The left and bottom edges follow the mouse; the top and right edges stay fixed.
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, true, false, false, true);
    }
  }

  public partial class WResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, true, false, false, false);
    }
  }

  public partial class NWResizeHandle
  {
    protected override void prepareRects(MouseEventArgs evt)
    {
      oldRect = rect;
      rect = ResizeRects.resize(nodeBounds, minimumSize, maximumSize, evt, true, true, false, false);
    }
  }
}
