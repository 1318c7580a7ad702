using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure for a case worker shape.
  /// </summary>
  public partial class CaseWorkerFigure : AbstractFigure
  {
    RectangleF radius;
    float w;
    RectangleF leftArm;
    RectangleF rightArm;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      RectangleF shadowRadius = new RectangleF( radius.X + d, radius.Y + d, radius.Width, radius.Height );
      RectangleF shadowRightArm = new RectangleF( rightArm.X + d, rightArm.Y + d, rightArm.Width, rightArm.Height );
      RectangleF shadowLeftArm = new RectangleF( leftArm.X + d, leftArm.Y + d, leftArm.Width, leftArm.Height );
      g.FillEllipse( ShadowBrush, shadowRadius );
      g.FillRectangle( ShadowBrush, shadowLeftArm );
      g.FillRectangle( ShadowBrush, shadowRightArm );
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
      // The fill uses BackgroundColor, so selection does not change this figure's fill.
      Brush backgroundBrush = new SolidBrush( style.BackgroundColor );
      g.FillRectangle( backgroundBrush, rightArm );
      g.DrawRectangle( BorderPen, rightArm );
      g.FillRectangle( backgroundBrush, leftArm );
      g.DrawRectangle( BorderPen, leftArm );
      g.FillEllipse( backgroundBrush, radius );
      backgroundBrush.Dispose();
      // The stick figure is laid out in units of w from the ellipse's corner. It spans x from 3w
      // to 7w and y from 2w to 8w, and the arms sit at 4.85w.
      g.DrawEllipse( BorderPen, radius.X + w * 4, radius.Y + w * 2, w * 2, w * 2  ); //head
      g.DrawLine( BorderPen, radius.X + w * 5, radius.Y + w * 4, radius.X + w * 5, radius.Y + w * 6 ); //body
      g.DrawLine( BorderPen, radius.X + w * 3, radius.Y + w * 4.85f, radius.X + w * 7, radius.Y + w * 4.85f ); //arms
      g.DrawLine( BorderPen, radius.X + w * 5, radius.Y + w * 6, radius.X + w * 3, radius.Y + w * 8 ); // legs
      g.DrawLine( BorderPen, radius.X + w * 5, radius.Y + w * 6, radius.X + w * 7, radius.Y + w * 8 );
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

    private RectangleF getRadius( Rectangle bounds )
    {
      Rectangle rect = bounds;
      float width = 0;
      float height = 0;

      // This fits a 1 : 0.67 box into the bounds. For 300x100 at X=0: 100 < 201, so height is 100,
      // width is 149.25, and xoffset is (int)75.37 = 75. The result after the 5 px inset is (80,
      // Y+5, 139.25, 90).
      if ( rect.Height < rect.Width * 0.67f )
      {
        height = rect.Height;
        width = height / 0.67f;
      }
      else
        if ( rect.Height > rect.Width * 0.67f )
      {
        width = rect.Width;
        height = width * 0.67f;
      }
      else
      {
        width = rect.Width;
        height = rect.Height;
      }

      int xoffset = (int)( rect.X + rect.Width / 2f - width / 2 );
      // Bounds smaller than 10 px give a negative width or height.
      return new RectangleF( xoffset + 5, rect.Y + 5, width - 5 * 2, height - 5 * 2 );
    }

  }


}
