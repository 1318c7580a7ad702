/*
 * Draws the End State as a fixed 20 by 20 pixel node: a filled inner disc inside a ring.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using System.Drawing;


namespace Elrevia.Together.DiagramStateChart.Shapes
{
  /**
    * This shape is used for End State element in diagram.
    */
  public class EndShape : TopShape
  {
    /**
      * Constructor.
      *
      */
    public EndShape()
      : base()
    {
      this.GeomFigure = new EndShape.EndFigure();
      // Equal minimum, maximum and current sizes, with Resizable off, keep the mark at 20 by 20.
      this.setMaximumSize(new Size(20, 20));
      this.setMinimumSize(new Size(20, 20));
      this.Size = new Size(20, 20);
      this.Resizable = false;
    }

    private class EndFigure : EllipseFigure
    {

      public override void paintBackground(OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds, OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected)
      {
        Color c = !selected ? style.BackgroundColor : style.SelectionBackgroundColor;
        // The disc is inset 3 pixels on every side, so 20 by 20 bounds at (0,0) give a 14 by 14
        // disc at (3,3). The 2 pixel ring follows the full bounds in the same color, and both
        // switch to the selection color when selected.
        Rectangle r = new Rectangle(bounds.X + 3, bounds.Y + 3, bounds.Width - 6, bounds.Height - 6);
        using (SolidBrush brush = new SolidBrush(c)) g.FillEllipse(brush, r);
        using (Pen ringPen = new Pen(c, 2)) g.DrawEllipse(ringPen, bounds);
      }
      public override void paintBorder(OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
      {
        // The border outlines only the inner disc, in the foreground color.
        Rectangle r = new Rectangle(bounds.X + 3, bounds.Y + 3, bounds.Width - 6, bounds.Height - 6);
        using (Pen borderPen = new Pen(style.ForegroundColor)) g.DrawEllipse(borderPen, r);
      }
    }
  }
}
