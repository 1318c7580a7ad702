/*
 * Base class for small icons drawn relative to a shape's bounds. An icon is placed either at a
 * fixed absolute point or at an offset from the edges chosen by anchor bit flags. getBounds
 * combines that location with Size, and subclasses draw into the resulting box. The constructor
 * stores its two floats as the absolute location, so a relative placement takes effect only when
 * both of them are zero.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
	public abstract class AbstractIcon : IIcon 
  {
    /// <summary>
    /// These are bit flags, so they combine with OR. For example, LEFT|TOP = 3 anchors the icon to
    /// the top-left corner.
    /// </summary>
    public const int LEFT = 1;
    public const int TOP = 2;
    public const int RIGHT = 4;
    public const int BOTTOM = 8;
    
    protected SizeF mySize = new SizeF(0,0);
    protected int myAnchor = 0;
    protected PointF myRelLocation = PointF.Empty;
    protected PointF myAbsLocation = PointF.Empty;

    public AbstractIcon(float rx, float ry)
    {
      this.AbsLocation = new PointF(rx, ry);
    }
    
    public virtual RectangleF getBounds(Rectangle shapeBounds)
    {
      return new RectangleF(getAbsLocation(shapeBounds), this.Size);
    }


    
    public abstract void paint(IDiagramGraphics g, Rectangle shapeBounds);
    
    public virtual SizeF Size
    {
      get
      {
        return this.mySize;
      }
    }
    
    public virtual PointF RelLocation
    {
      set
      {
        this.myRelLocation = value;
      }
    }

    public virtual PointF AbsLocation
    {
      set
      {
        this.myAbsLocation = value;
      }
    }
    
    public virtual int Anchor
    {
      set
      {
        // Opposite edges on the same axis are rejected. The stored anchor is reset to 0 before the
        // exception, so after a bad value the icon falls back to the shape's X,Y.
        if ((value  & TOP) != 0 && (value & BOTTOM) != 0 ||
            (value  & LEFT) != 0 && (value & RIGHT) != 0 ) 
        {
          myAnchor = 0;
          throw new ArgumentException("Invalid anchor value");
        }
        else
        {
          myAnchor = value;
        }
      }
    }
    
    protected PointF getAbsLocation(Rectangle shapeBounds)
    {
      // PointF.IsEmpty is true only when both X and Y are 0, so an absolute point of (0,0) cannot
      // be chosen and falls through to the relative placement.
      if (!this.myAbsLocation.IsEmpty)
      {
        // absolute location overrides relative one
        return this.myAbsLocation;
      }
      // An axis without an anchor flag uses the shape's X or Y with no offset added.
      float x = shapeBounds.X, y = shapeBounds.Y;
      if ((myAnchor & LEFT) != 0)
      {
        x = shapeBounds.Left + myRelLocation.X;
      }
      else if ((myAnchor & RIGHT) != 0)
      {
        x = shapeBounds.Right + myRelLocation.X;
      }
      if ((myAnchor & TOP) != 0)
      {
        y = shapeBounds.Top + myRelLocation.Y;
      }
      else if ((myAnchor & BOTTOM) != 0)
      {
        y = shapeBounds.Bottom + myRelLocation.Y;
      }
      // Example: bounds (10,20,100,50), anchor RIGHT|BOTTOM and offset (-16,-16) give (110-16,
      // 70-16) = (94,54).
      return new PointF(x,y);
    }
  }
}
