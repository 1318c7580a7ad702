/*
 * Draws a Decision node as a diamond. DecisionShape installs a DecisionFigure and sets a 30 by 30
 * minimum size. The figure caches four corner points in calcGeometry, and its shadow, background
 * and border painters all draw from that cache. calcGeometry must therefore run before any paint
 * call, since the points array starts null.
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
  public class DecisionShape : Elrevia.Together.DiagramBasics.Shapes.Node.TopShape
  { 
    public DecisionShape() : base()
    {
      this.GeomFigure = new DecisionFigure();
      // The minimum size keeps the diamond from shrinking below 30 by 30 pixels.
      this.setMinimumSize(new Size(30, 30));
    }
  }

  public class DecisionFigure : AbstractFigure
  {
    /// <summary>
    /// Null until calcGeometry runs; the paint methods read it without checking.
    /// </summary>
    private PointF[] _points = null;

    public override void paintShadow(IDiagramGraphics g, System.Drawing.Rectangle bounds, IShapeStyle style)
    {
      // The shadow copies the cached polygon, shifted right and down by the style's shadow
      // distance, and fills the copy, leaving the cached points unchanged.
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
      // The bounds argument is not used; the polygon from the last calcGeometry is drawn instead.
      g.FillPolygon(this.BackgroundBrush , _points);
    }

    ///paint the  border .
    public override void paintBorder(IDiagramGraphics g , Rectangle bounds , IShapeStyle style){
      g.DrawPolygon(this.BorderPen, _points);
    }
    
    /// <summary>
    /// Places one corner at the middle of each side. For bounds at (0,0) sized 40 by 20 the points
    /// are (20,0), (40,10), (20,20) and (0,10).
    /// </summary>
    public override void calcGeometry(Rectangle bounds)
    {
      this._points = new PointF[] { 
                     new PointF(bounds.Left + bounds.Width / 2f, bounds.Top),
                     new PointF(bounds.Right, bounds.Top + bounds.Height / 2f),
                     new PointF(bounds.Left + bounds.Width / 2f, bounds.Bottom),
                     new PointF(bounds.Left, bounds.Top + bounds.Height / 2f)};
    }
  }
}
