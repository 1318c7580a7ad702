using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure of a control shape.
  /// </summary>
  public partial class ControlFigure : AbstractFigure
  {
    Rectangle shadowRect;
    int radius;
    int h;


    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      Rectangle shadow = new Rectangle( shadowRect.X + d, shadowRect.Y + d, shadowRect.Width, shadowRect.Height );
      g.FillEllipse( ShadowBrush, shadow );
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
      // The fill always uses BackgroundColor, so selection does not change this figure's fill.
      Brush backgroundBrush = new SolidBrush( style.BackgroundColor );
      g.FillEllipse( backgroundBrush, shadowRect );
      backgroundBrush.Dispose();
      // Both strokes start radius left of the top center. They end radius right of it, at h above
      // and h below the top edge, forming the arrowhead.
      g.DrawLine( BorderPen, shadowRect.X + shadowRect.Width / 2 - radius,
        shadowRect.Y, shadowRect.X + shadowRect.Width / 2 + radius, shadowRect.Y - h );

      g.DrawLine( BorderPen, shadowRect.X + shadowRect.Width / 2 - radius,
        shadowRect.Y, shadowRect.X + shadowRect.Width / 2 + radius, shadowRect.Y + h );
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      g.DrawEllipse( BorderPen, shadowRect );
    }

  }
}
