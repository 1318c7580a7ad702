using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure for an entity shape.
  /// </summary>
  public partial class EntityFigure : AbstractFigure
  {
    Rectangle ellipseRect;
    Rectangle rect;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // The ellipse and the box are both shifted by ShadowDistance, so they keep their relative
      // position.
      Rectangle ellipseShadow = new Rectangle( ellipseRect.X + d, ellipseRect.Y + d, ellipseRect.Width, ellipseRect.Height );
      Rectangle boxShadow = new Rectangle( rect.X + d, rect.Y + d, rect.Width, rect.Height );
      g.FillEllipse( ShadowBrush, ellipseShadow );
      g.FillRectangle( ShadowBrush, boxShadow );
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
      Brush backGroundBrush = new SolidBrush( style.BackgroundColor );
      g.FillEllipse( backGroundBrush, ellipseRect );
      g.FillRectangle( backGroundBrush, rect );
      backGroundBrush.Dispose();
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      // Both parts are outlined in full, so any overlap of the ellipse and box shows both
      // outlines.
      g.DrawEllipse( BorderPen, ellipseRect );
      g.DrawRectangle( BorderPen, rect );
    }


  }
}
