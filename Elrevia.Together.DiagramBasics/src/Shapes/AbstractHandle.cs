/*
 * Base for the small hit targets drawn on a shape. Each handle is also a tool, because Tool
 * returns the handle itself, so mouse events aimed at it can be routed straight to it. A subclass
 * supplies only Location, and DisplayBox centres a Size-sized square on that point. Hit testing,
 * intersection and painting all use that box, and Size starts at 0x0 until it is set.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;

using AH = Elrevia.Together.DiagramBasics.Shapes.Handle;

namespace Elrevia.Together.DiagramBasics.Shapes 
{
  public abstract partial class AbstractHandle : BaseTool, IHandle
  {
    private IShape ownerShape; 
    private bool _isEnabled;
    private Size _newSize = new Size(0,0);
    public const int HANDLESIZE = 6;

    /// <summary>
    /// A box with zero or negative width or height counts as intersecting every handle. For
    /// example, an empty selection rectangle of 0x0 matches every handle.
    /// </summary>
    public bool intersects(Rectangle box)
    {
      if (box.Width <= 0 || box.Height <= 0 )
        return true;
      else        
        return this.DisplayBox.IntersectsWith(box);
    }

    public virtual IShape Owner
    {
      get
      {
        return ownerShape;
      }
    }
    
    /// <summary>
    /// A handle counts as enabled only when its own flag is set and its owner shape is visible.
    /// </summary>
    public virtual bool Enabled
    {
      get
      {
        return this._isEnabled && this.Owner.Visible;
      }
      set
      {
        this._isEnabled = value;
      }
    }
    
    public virtual Rectangle DisplayBox
    {
      get
      {
        Point loc = this.Location;
        // Integer halving puts the handle's centre on Location. For example, Location (10,20) with
        // Size 6x6 gives the box (7,17,6,6), and an odd width of 7 gives a left edge at X-3.
        return new Rectangle (
          loc.X - this.Size.Width / 2,
          loc.Y - this.Size.Height / 2,
          this.Size.Width, 
          this.Size.Height);
      }
    }
    public Size Size
    {
      get
      {
        return _newSize;
      }
      set
      {
        _newSize = value;
      }
    }
    public abstract Point Location
    {
      get;
    }
    public abstract int Type
    {
      get;
    }
    public virtual bool containsPoint(int x, int y)
    {
      return this.DisplayBox.Contains(x, y);
    }

    /// <summary>
    /// Only the fill is drawn. It is an ellipse inscribed in DisplayBox, in a blue colour with
    /// alpha 140, so the shape underneath stays partly visible.
    /// </summary>
    public virtual void paint(IDiagramGraphics g)
    {
      Rectangle DB;
            
      DB = this.DisplayBox;
      using (Pen blackPen = new Pen(Color.Black,1))
      using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(140,0,50,140)))
        g.FillEllipse(fillBrush, DB );
    }
    
    public ITool Tool
    {
      get
      {
        return this;
      }
    }
  }
}
