using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure for a component shape.
  /// </summary>
  public partial class ComponentFigure : AbstractFigure
  {
    RectangleF boxLeft;
    RectangleF boxTop;
    RectangleF boxRight;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // All three boxes are shifted by ShadowDistance on both axes.
      g.FillRectangle( ShadowBrush, ( boxLeft.X + d ), boxLeft.Y + d, boxLeft.Width, boxLeft.Height );
      g.FillRectangle( ShadowBrush, boxTop.X + d, boxTop.Y + d, boxTop.Width, boxTop.Height );
      g.FillRectangle( ShadowBrush, boxRight.X + d, boxRight.Y + d, boxRight.Width, boxRight.Height );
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
      // Each box is filled and then outlined before the next one, so a later box covers the
      // outline of an earlier one where they overlap.
      g.FillRectangle( BackgroundBrush, boxLeft );
      g.DrawRectangle( BorderPen, boxLeft );

      g.FillRectangle( BackgroundBrush, boxTop );
      g.DrawRectangle( BorderPen, boxTop );

      g.FillRectangle( BackgroundBrush, boxRight );
      g.DrawRectangle( BorderPen, boxRight );
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
    }

    /// <summary>
    /// Calculates the offsets of the border relative to shapes bounds, taking scale factor
    /// into account.
    /// </summary>
    /// <param name="oldInsets">dimesion of borders</param>
    /// <param name="size">the size to which the shape should be resized</param>
    /// <param name="forContent">if true, the insets are used to calculate the size
    /// of the shape.</param>
    public override Insets correctInsets( Insets oldInsets, Size size, Boolean forContent )
    {
      // The left inset grows by 3 * TABHEIGHT = 36 px. The other sides keep their values.
      return new Insets( oldInsets.top, (int)(oldInsets.left + TABHEIGHT * 3), oldInsets.bottom, oldInsets.right );
    }

    /// <summary>
    /// TABHEIGHT feeds only the left inset computation shown here.
    /// </summary>
    private int TABHEIGHT = 12;
  }

}
