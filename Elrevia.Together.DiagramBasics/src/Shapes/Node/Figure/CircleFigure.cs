using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  /// <summary>
  /// Describes the outside shape of a circle figure.
  /// </summary>
  public partial class CircleFigure : AbstractFigure
  {
    Rectangle circle;

    /// <summary>
    /// default constructor, creates an outline figure
    /// </summary>
    public CircleFigure()
      : this( true )
    {
    }
    bool outlineFigure = false;
    /// <summary>
    /// constructor which takes over a bool value for
    /// the outline flag
    /// </summary>
    public CircleFigure( bool outline ) { outlineFigure = outline; }

    /// <summary>
    /// paints the shadow of the figure
    /// </summary>
    public override void paintShadow( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      // Outline circles paint neither shadow nor fill, only the border.
      if( outlineFigure )
        return;
      int d = style.ShadowDistance;
      g.FillEllipse( ShadowBrush, circle.X + d, circle.Y + d, circle.Width, circle.Height );
    }

    /// <summary>
    /// paints the background of the figure
    /// </summary>
    public override void paintBackground( IDiagramGraphics g, Rectangle bounds, IShapeStyle style, Boolean selected )
    {
      if( !outlineFigure )
        g.FillEllipse( BackgroundBrush, circle );
    }


    /// <summary>
    /// paints the border of the figure
    /// </summary>
    public override void paintBorder( IDiagramGraphics g, Rectangle bounds, IShapeStyle style )
    {
      g.DrawEllipse( BorderPen, circle );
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
      //calculate rect
      const double sqrt2 = 1.4142135623730951;
      //enough space for insets as well as content left, derive inscribed square
      int xDiff = 0;
      int yDiff = 0;
      if( forContent )
      {
        Size fullSize = new Size( size.Width + oldInsets.left + oldInsets.right,
                                  size.Height + oldInsets.top + oldInsets.bottom );

        // The side is the diameter of a circle holding the content plus insets. For a 100x50
        // content area with zero insets: sqrt(12500) = 111.8, so xDiff is 5 and yDiff is 30.
        double side = Math.Sqrt( (double)fullSize.Width * fullSize.Width + (double)fullSize.Height * fullSize.Height );
        xDiff = (int)( ( side - size.Width ) / 2 );
        yDiff = (int)( ( side - size.Height ) / 2 );
      }
      //if shape displays label or image or rendered content, reduce circle to inscribed
      //square
      else
      {
        // This reduces the circle to its inscribed square and centers it. For 100x60: the circle
        // is 60 and the square 42.43, so xy is 8.79, xDiff is (int)(8.79 + 20) = 28 and yDiff is
        // 8.
        double circHeight = Math.Min( size.Width, size.Height );
        double newCircHeight = circHeight / sqrt2;
        double xy = ( circHeight - newCircHeight ) / 2;
        xDiff = (int)( xy + ( size.Width - circHeight ) / 2 );
        yDiff = (int)( xy + ( size.Height - circHeight ) / 2 );

      }
      return new Insets( oldInsets.top + yDiff, oldInsets.left + xDiff,
          oldInsets.bottom + yDiff, oldInsets.right + xDiff );

    }

  }
}
