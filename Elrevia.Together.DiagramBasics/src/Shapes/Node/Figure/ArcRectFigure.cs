using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  /// <summary>
  /// The geomertic figure of a capsule shape
  /// </summary>
  public class ArcRectFigure : AbstractFigure
  {
    GraphicsPath path;

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      int d = style.ShadowDistance;
      // GDI+ returns a copy of the points, so shifting them leaves the cached path untouched.
      PointF[] pointFList = path.PathPoints;
      PointF[] pointFs = new PointF[path.PointCount];
      for ( int i = 0; i < pointFs.Length; i++ )
      {
        PointF pointF = pointFList[i];
        pointF = new PointF( pointF.X + d, pointF.Y + d );
        pointFs[i] = pointF;
      }

      // Reusing PathTypes keeps the arcs as Bezier segments, so the shadow has the same outline
      // shape.
      using ( GraphicsPath pathShadow = new GraphicsPath( pointFs, path.PathTypes ) )
      {
        g.FillPath( ShadowBrush, pathShadow );
      }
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
      g.FillPath( BackgroundBrush, path );
    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      g.DrawPath( BorderPen, path );
    }

    /// <summary>
    /// basic function to calc and store the geometry of a figure, it will be called by all paint functions,
    /// if the given bounds are not equal to the cached bounds
    /// </summary>
    /// <param name="bounds">the placement bounds of the shape</param>
    public override void calcGeometry( Rectangle bounds )
    {
      if ( path != null )
        path.Dispose();
      path = new GraphicsPath();
      // The left cap is a half ellipse 24 px wide, swept 180 degrees from the bottom (90) to the
      // top.
      path.AddArc( bounds.Left, bounds.Top, 24, bounds.Height, 90, 180 );
      // The straight edges run 12 px in from each side, which is half a cap width, so they meet
      // the cap ends.
      path.AddLine( bounds.Left + 12, bounds.Top, bounds.Right - 12, bounds.Top );
      // The right cap sweeps from the top (-90) to the bottom.
      path.AddArc( bounds.Right - 24, bounds.Top, 24, bounds.Height, -90, 180 );
      path.AddLine( bounds.Left + 12, bounds.Bottom, bounds.Right - 12, bounds.Bottom );
    }

    /// <summary>
    /// Calculates the sizes of the margins depending on the shape bounds.
    /// </summary>
    /// <param name="oldInsets">dimesion of borders</param>
    /// <param name="size">the size to which the shape should be resized</param>
    /// <param name="forContent">if true, the insets are used to calculate the size
    /// of the shape.</param>
    public override Insets correctInsets( Insets oldInsets, Size size, Boolean forContent )
    {
      // Each side grows by 12 px, the depth of one end cap, which keeps text out of the rounded
      // ends.
      return new Insets( oldInsets.top, oldInsets.left + 12, oldInsets.bottom, oldInsets.right + 12 );
    }


  }
}
