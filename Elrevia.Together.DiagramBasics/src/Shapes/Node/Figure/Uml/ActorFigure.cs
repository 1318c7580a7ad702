using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  /// <summary>
  /// The geomertic figure for an actor shape.
  /// </summary>
  public partial class ActorFigure : AbstractFigure
  {
    RectangleF leftArm;
    RectangleF shadowRect;
    RectangleF body;
    private PointF[] leftArmPoly;

    private void doPaint( IDiagramGraphics g, Brush brush, RectangleF head, PointF[] body )
    {
      g.FillPolygon( brush, body );
      g.FillEllipse( brush, head );
    }


    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      // Bounds below 10 px in either direction paint nothing. The same threshold is used for
      // background and border.
      if ( bounds.Height < 10 || bounds.Width < 10 )
        return;

      int d = style.ShadowDistance;

      RectangleF head = new RectangleF( shadowRect.Location, shadowRect.Size );
      head.Offset( d, d );
      // The cached polygon is cloned so that the shadow offset does not move the figure's own
      // geometry.
      PointF[] poly = (PointF[])leftArmPoly.Clone();
      for ( int i = 0; i < poly.Length; i++ )
      {
        int x = d;
        // The first and last points move only horizontally, so the shadow stays on the same
        // baseline as the figure.
        int y = ( i == 0 || i == poly.Length - 1 ) ? ( 0 ) : ( d );
        poly[i] = poly[i] + new SizeF( x, y );
      }
      doPaint( g, ShadowBrush, head, poly );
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
      if ( bounds.Height < 10 || bounds.Width < 10 )
        return;

      // shadowRect serves as the head ellipse here. The shadow paints a shifted copy of it.
      doPaint( g, BackgroundBrush, shadowRect, leftArmPoly );

    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="style">the current shape style</param>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      if ( bounds.Height < 10 || bounds.Width < 10 )
        return;

      g.DrawPolygon( BorderPen, leftArmPoly );
      g.DrawEllipse( BorderPen, shadowRect );
      // The body rectangle is filled after the outlines, covering any border lines that fall
      // inside it.
      g.FillRectangle( BackgroundBrush, body );
    }


  }
}
