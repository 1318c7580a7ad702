/*
 * Draws a Signal Sending node as a rectangle whose right side comes to a point, with the name
 * label inside. SendingFigure builds a five-point polygon in calcGeometry and reuses it for the
 * shadow, background and border. It also widens the right inset by 10 so content stays clear of
 * the point. calcGeometry must run before painting, because the points start null.
 */
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramActivity.Shapes
{
  public class SignalSendingShape : Elrevia.Together.DiagramBasics.Shapes.Node.NamedTopShape
  {
    public SignalSendingShape() : base()
    {
      // Only the name label is added; this shape has no stereotype label.
      this.GeomFigure = new SendingFigure();
      this.add(this.NameLabelShape);
    }
  }

  public class SendingFigure : AbstractFigure
  {
    /// <summary>
    /// Filled by calcGeometry; the paint methods read it unchecked.
    /// </summary>
    private PointF[] _points = null;

    /// <summary>
    /// The shadow is the cached polygon shifted right and down by the style's shadow distance.
    /// </summary>
    public override void paintShadow(IDiagramGraphics g, System.Drawing.Rectangle bounds, IShapeStyle style)
    {
      int offset = style.ShadowDistance;
      PointF[] newPoints = new PointF[_points.Length];
      for (int i = 0; i < newPoints.Length; i++){
        PointF old = _points[i];
        newPoints[i] = new PointF(old.X + offset , old.Y + offset);
      }
      g.FillPolygon(this.ShadowBrush , newPoints);
    }

    ///paint the  background .
    public override void paintBackground(IDiagramGraphics g , Rectangle bounds , IShapeStyle style , bool selected){
      g.FillPolygon(this.BackgroundBrush , _points);
    }

    ///paint the  border .
    public override void paintBorder(IDiagramGraphics g , Rectangle bounds , IShapeStyle style){
      g.DrawPolygon(this.BorderPen, _points);
    }
    
    /// <summary>
    /// The top and bottom edges stop 10 pixels short of the right edge, and the point sits on the
    /// right edge at half height. For bounds at (0,0) sized 100 by 30 the points are (0,0), (90,0),
    /// (100,15), (90,30) and (0,30).
    /// </summary>
    public override void calcGeometry(Rectangle bounds)
    {
      this._points = new PointF[] { 
                     new PointF(bounds.Left, bounds.Top) ,
                     new PointF(bounds.Right - 10, bounds.Top) ,
                     new PointF(bounds.Right, bounds.Top + bounds.Height / 2f) ,
                     new PointF(bounds.Right - 10, bounds.Bottom) ,
                     new PointF(bounds.Left, bounds.Bottom)             
                   };
    }

    /// <summary>
    /// Passes the old insets in the order top, left, bottom, right, with 10 added to right to match
    /// the width of the point; size and forContent are ignored.
    /// </summary>
    public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
    {
      return new Insets(oldInsets.top, oldInsets.left, oldInsets.bottom, oldInsets.right + 10);
    }
    
  }
}
