/*
 * Draws a closed arrowhead with its tip at p1, pointing away from p2. The first line point p1 is
 * the tip, and the barbs extend back along the line toward p2 at plus and minus Angle, to
 * OuterRadius. The inner point sits InnerRadius along the line and forms the notch. paint
 * recomputes the geometry and recolours the pen and brush on every call, so the foreground passed
 * to paint overrides any earlier setColor. getBounds builds the same outline without storing it.
 */
using System;
using System.Drawing;
using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
  public class ArrowDecor : ILinkDecoration
  {
    private double _Angle;
    private double _OuterRadius;
    private double _InnerRadius;
    private double _Direction;
    private bool _IsFilled = false;
    private Point[] _arrowhead;
    private Pen _theLinePen;
    private Brush _sb;

    public ArrowDecor(double angle, double outerRadius, double innerRadius)
    {
      this._Angle = angle;
      this._OuterRadius = outerRadius;
      this._InnerRadius = innerRadius;
      _theLinePen = new Pen(Color.Black);
      _sb = new SolidBrush(Color.White);
    }
    
    /// <summary>
    /// When unfilled, the interior is painted white rather than left transparent.
    /// </summary>
    public void setColor(Color color)
    {
      _theLinePen.Color = color;
      if (_IsFilled)
        (_sb as SolidBrush).Color = color;
      else
        (_sb as SolidBrush).Color = Color.White;
    }
 
    /// <summary>
    /// Setting the same fill state again returns early. Otherwise the brush takes the current pen
    /// colour, or white when unfilled.
    /// </summary>
    public void setFilled(bool filled)
    {
      if(this._IsFilled == filled)
        return;
      (_sb as SolidBrush).Color = filled ? _theLinePen.Color : Color.White;
      _IsFilled = filled;
    }
    
    public virtual void paint(IDiagramGraphics g, Point p1, Point p2, Color foreground)
    {
      calcGeometry(p1,p2);
      setColor(foreground);
      g.FillPolygon(_sb, _arrowhead);
      g.DrawPolygon(_theLinePen, _arrowhead);
      return;
    }
    
    protected virtual void calcGeometry(Point p1, Point p2)
    {
      // This converts the p1-to-p2 vector into a standard counter-clockwise angle with Y pointing
      // up, which matches getPointRelative's subtraction of the sine. For example, p1=(0,0) and
      // p2=(10,0) give π/2 - atan2(10,0) = 0.
      _Direction = Math.PI/2 - Math.Atan2(p2.X - p1.X,p1.Y - p2.Y);
      IList o = Outline(p1, _Direction);
      _arrowhead = new Point[o.Count];
      o.CopyTo(_arrowhead, 0);
    }
    
    public virtual Rectangle getBounds(Point p1, Point p2)
    {
      IList pts = Outline(p1, Math.PI/2-Math.Atan2(p2.X - p1.X,p1.Y - p2.Y));
      return Geom.Bounds(pts);
    }
    
    /// <summary>
    /// The outline has five points, with p1 both first and last to close the polygon. Example:
    /// direction 0, Angle π/6, outer radius 10 and inner radius 8 give (0,0), (8,5), (8,0), (8,-5),
    /// (0,0).
    /// </summary>
    protected virtual IList Outline(Point p, double direction)
    {
      IList pts = new ArrayList();
      pts.Add(p);
      pts.Add(getPointRelative(p, _OuterRadius, direction - _Angle));
      pts.Add(getPointRelative(p, _InnerRadius, direction));
      pts.Add(getPointRelative(p, _OuterRadius, direction + _Angle));
      pts.Add(p);
      return pts;
    }
    
    protected Point getPointRelative(Point p, double radius, double angle)
    {
      // The cast truncates toward zero, so 8.66 becomes 8 and -5.0 stays -5. Y is subtracted
      // because screen Y grows downward.
      return new Point(p.X + (int)(radius * Math.Cos(angle)), p.Y - (int)(radius * Math.Sin(angle)));
    }
    
    protected double Angle
    {
      get
      {
        return _Angle;
      }
      set
      {
        _Angle = value;
      }
    }
    
    protected double InnerRadius
    {
      get
      {
        return _InnerRadius;
      }
      set
      {
        _InnerRadius = value;
      }
    }
    
    protected double OuterRadius
    {
      get
      {
        return _OuterRadius;
      }
      set
      {
        _OuterRadius = value;
      }
    }
    
    protected double Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        _Direction = value;
      }
    }
    
    protected Pen Pen
    {
      get
      {
        return _theLinePen;
      }
    }
    
    protected Brush Brush
    {
      get
      {
        return _sb;
      }
    }
  }
}
