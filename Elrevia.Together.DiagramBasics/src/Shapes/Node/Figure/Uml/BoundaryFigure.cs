using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure of a boundary shape.
  /// </summary>
  public partial class BoundaryFigure : AbstractFigure
  {
    Rectangle radius;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // The shadow is the boundary ellipse at the same size, moved by ShadowDistance on both axes.
      Rectangle shadowRect = new Rectangle( radius.X + d, radius.Y + d, radius.Width, radius.Height );
      g.FillEllipse( ShadowBrush, shadowRect );
    }


    /// <summary>
    /// paints the background.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    /// <param name="selected">true, if the shape should be painted highlighted</param>
    public override void paintBackground( IDiagramGraphics g, Rectangle bounds, IShapeStyle style, Boolean selected )
    {
      // The fill always uses BackgroundColor, so selection does not change this figure's
      // background.
      using ( Brush backgroundBrush = new SolidBrush( style.BackgroundColor ) )
        g.FillEllipse( backgroundBrush, radius );
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      g.DrawEllipse( BorderPen, radius );
      // This vertical bar runs down the left edge of the ellipse's box, from its top to its
      // bottom.
      Point start = new Point( radius.X, radius.Y );
      Point end = new Point( radius.X, radius.Bottom );
      g.DrawLine( BorderPen, start, end );
    }



  }
}
