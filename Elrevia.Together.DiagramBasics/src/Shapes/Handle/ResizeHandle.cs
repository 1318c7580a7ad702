/*
 * Base class for the eight resize handles, plus a kit that builds all eight for a node. MouseDown
 * captures the node's size limits and bounds into rect. On each drag, the subclass's prepareRects
 * updates the rectangles, the old outline is XOR-drawn again to erase it, and the new outline is
 * drawn. MouseUp erases the last outline and writes rect back to the node. Drawing the same
 * rectangle twice in XOR mode restores the pixels, so every draw must be matched by a second one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shapes.Handle;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public abstract class ResizeHandle : AbstractHandle
  {
    private PointF loc = PointF.Empty;    
    /// <summary>
    /// When this flag is false, the next drawRect call draws nothing. MouseUp resets it, so the
    /// first draw of every drag is skipped.
    /// </summary>
    private bool operComplete = false;
    protected Size maximumSize;
    protected Size minimumSize;
    protected Rectangle nodeBounds;
    /// <summary>
    /// rect is the candidate bounds for the drag in progress, and oldRect is the outline currently
    /// on screen that the next drag step must erase.
    /// </summary>
    protected Rectangle rect;
    protected Rectangle oldRect;
    protected IHandleLocator locator; 
    private Pen xor = null;
    protected INodeShape myNode = null;
    protected abstract void prepareRects(MouseEventArgs evt);

    public ResizeHandle(INodeShape owner, IHandleLocator lctr)
      : base(owner)
    {
      myNode = owner;
      locator = lctr;
      xor = new Pen(Color.Black);
      xor.DashStyle = DashStyle.Dot;
    }

    public ResizeHandle(INodeShape owner,PointF lctn) : base(owner)
    {
      myNode = owner;
      loc = lctn;
      xor = new Pen(Color.Black);
      xor.DashStyle = DashStyle.Dot;
    }
    
    /// <summary>
    /// Only the getter is overridden here. It ignores both the base enable flag and the owner's
    /// visibility and depends only on whether the node is Resizable.
    /// </summary>
    public override bool Enabled
    {
      get
      {
        // handles are reaction to mouse clicks and may not be enablable for certain elements
        return this.myNode.Resizable;
      }
    }
    public override Point Location
    {
      get
      {
        // A locator takes precedence over the fixed point. The float result is rounded, so a
        // locator result of (60.6,70.4) becomes (61,70).
        return locator == null ? Point.Round(loc) : Point.Round(locator.getLocation(this.myNode.DisplayBox));
      }
    }
        
    public override void MouseDown(MouseEventArgs evt)
    {      
      this.maximumSize = myNode.getMaximumSize();
      this.minimumSize = myNode.getMinimumSize();
      this.oldRect = Rectangle.Empty;
      nodeBounds = this.myNode.DisplayBox;
      // The drag starts with rect equal to the node's bounds. drawRect skips any rectangle equal
      // to nodeBounds, so nothing is drawn until the size or position actually changes.
      rect = nodeBounds;
    }

    public override void MouseDrag(MouseEventArgs evt)
    {
      prepareRects(evt);
      drawRect(oldRect);
      drawRect(rect);
    }
    
    public override void MouseUp(MouseEventArgs evt)
    {
      // Drawing the final rect again erases the outline before the node is repainted at its new
      // bounds.
      drawRect(rect);
      // UserSize is set only when the size changed. A pure move, such as one from a handle that
      // changes only the location, leaves it unchanged.
      if(!myNode.Size.Equals(rect.Size))
      {
        myNode.UserSize =true;
      }
      myNode.Location = rect.Location;
      myNode.Size = rect.Size;
      operComplete = false;
    }
    
    public override void deactivate()
    {
      drawRect(oldRect);
    }

    protected virtual void drawRect(Rectangle rect)
    {
      if (!this.operComplete)
      {
        // don't draw very first time since rect uninitalized
        this.operComplete = true;
        return ;
      }
      // Empty rectangles and the unchanged original bounds are never drawn.
      if (!rect.IsEmpty && rect != nodeBounds)
      {
        this.DiagramView.DiagramGraphics.DrawXORRectangle(this.xor, rect);
      }
    }    
  }
}
namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public class ResizeHandleKit 
  {
    /// <summary>
    /// Builds eight new handles bound to node f, one per compass point, in the order SE, SW, NE,
    /// NW, S, N, E, W. They share the static locators.
    /// </summary>
    public static System.Collections.IList getHandles(INodeShape f)
    {
      System.Collections.IList hl = new ArrayList();
      hl.Add(new SEResizeHandle(f, RelativeLocator.SE));
      hl.Add(new SWResizeHandle(f, RelativeLocator.SW));
      hl.Add(new NEResizeHandle(f, RelativeLocator.NE));
      hl.Add(new NWResizeHandle(f, RelativeLocator.NW));
      hl.Add(new SResizeHandle(f, RelativeLocator.S));
      hl.Add(new NResizeHandle(f, RelativeLocator.N));
      hl.Add(new EResizeHandle(f, RelativeLocator.E));
      hl.Add(new WResizeHandle(f, RelativeLocator.W));

      return hl;
    }
  }
}
