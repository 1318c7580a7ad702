using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure for a worker shape.
  /// </summary>
  public partial class WorkerFigure : AbstractFigure
  {
    Rectangle radius;
    float h;
    float width;
    float radaus;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // The shadow is the ellipse only. The arrowhead and stick figure get no shadow.
      Rectangle shadow = new Rectangle( radius.X + d, radius.Y + d, radius.Width, radius.Height );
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
      g.FillEllipse( backgroundBrush, radius );
      backgroundBrush.Dispose();

      // These two strokes form the arrowhead on the top edge, spanning 2 * width horizontally and
      // h above and below.
      g.DrawLine( BorderPen, radius.X + radius.Width / 2f - width, radius.Y, radius.X + radius.Width / 2f + width,
        radius.Y - h );

      g.DrawLine( BorderPen, radius.X + radius.Width / 2f - width, radius.Y, radius.X + radius.Width / 2f + width,
        radius.Y + h );


      // The stick figure uses radaus as its unit and the same layout as CaseWorkerFigure: y from 2
      // to 8 units and x from 3 to 7 units.
      g.DrawEllipse( BorderPen, radius.X + radaus * 4, radius.Y + radaus * 2, radaus * 2, radaus * 2 );//head
      g.DrawLine( BorderPen, radius.X + radaus * 5, radius.Y + radaus * 4, radius.X + radaus * 5, radius.Y + radaus * 6 );//body
      g.DrawLine( BorderPen, radius.X + radaus * 3, radius.Y + radaus * 4.85f, radius.X + radaus * 7, radius.Y + radaus * 4.85f );// 2 arms
      g.DrawLine( BorderPen, radius.X + radaus * 5, radius.Y + radaus * 6, radius.X + radaus * 3, radius.Y + radaus * 8 );// 2 legs
      g.DrawLine( BorderPen, radius.X + radaus * 5, radius.Y + radaus * 6, radius.X + radaus * 7, radius.Y + radaus * 8 );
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
    }


  }
}
