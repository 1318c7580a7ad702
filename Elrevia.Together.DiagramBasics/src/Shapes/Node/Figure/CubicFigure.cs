using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  /// <summary>
  /// The geomertic figure for a cuboid shape.
  /// </summary>
  public partial class CubicFigure : AbstractFigure
  {
    Rectangle innerRect;
    Rectangle outerRect;
    Point[] cuboidPoint;
    /// <summary>
    /// m is the depth of the cuboid's top and right faces, in pixels.
    /// </summary>
    int m = 15;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // The points are cloned so that the shadow offset does not move the cached outline.
      Point[] poly = (Point[])cuboidPoint.Clone();
      for ( int i = 0; i < poly.Length; i++ )
        poly[i] = poly[i] + new Size( d, d );
      g.FillPolygon( ShadowBrush, poly );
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

      g.FillPolygon( BackgroundBrush, cuboidPoint );
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      // DrawLines draws an open polyline. The inner edges below complete the visible cube faces.
      g.DrawLines( BorderPen, cuboidPoint );
      g.DrawLine( BorderPen, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Top );
      g.DrawLine( BorderPen, innerRect.Right, innerRect.Top, innerRect.Right, innerRect.Bottom );
      g.DrawLine( BorderPen, innerRect.Right, innerRect.Top, outerRect.Right, outerRect.Top );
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

      // Only the top and right insets grow, by the face depth m, keeping text off the slanted
      // faces.
      return new Insets( oldInsets.top + m, oldInsets.left, oldInsets.bottom, oldInsets.right + m );
    }
  }

 }
