using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{

  /// <summary>
  /// implementation of some functions defined in the IGeomFigure interface
  /// </summary>
  public abstract partial class AbstractFigure : IGeomFigure
  {
    private Pen borderPen;
    private Brush backgroundBrush;
    private Brush shadowBrush;
    private Brush highlightBrush;
    private Rectangle cachedBounds = Rectangle.Empty;
    private bool highlighted;

    /// <summary>
    /// every figure has access to the graphicss to paint itself.
    /// </summary>
    public virtual void paint( IDiagramGraphics g, Rectangle bounds, IShapeStyle style, Boolean selected )
    {
      // Rectangle is a struct, so this is a value copy that the paint steps receive.
      Rectangle realBounds = new Rectangle( bounds.Location, bounds.Size );
      // Pens and brushes are rebuilt from the current style and selection on every paint call. The
      // protected accessors therefore reflect the most recent paint.
      createPens( style, selected );

      // Mode bit 2048 suppresses the drop shadow. Bit 4096 switches the shadow to the gray
      // highlight brush. The highlighted flag changes only when a shadow is painted, so otherwise
      // it keeps its previous value.
      if ( style.NeedDropShadow && ( g.Mode & 2048 ) == 0 )
      {
        highlighted = (g.Mode & 4096) > 0;
        basicPaintShadow( g, realBounds, style );
      }
      // The order is shadow, then background, then border, so each layer paints over the one
      // before it.
      basicPaintBackground( g, realBounds, style, selected );
      if ( style.NeedDrawBorder )
        basicPaintBorder( g, realBounds, style );
    }


    private void createPens( IShapeStyle style, Boolean selected )
    {
      if ( shadowBrush != null ) shadowBrush.Dispose();
      if ( highlightBrush != null ) highlightBrush.Dispose();
      if ( backgroundBrush != null ) backgroundBrush.Dispose();
      if ( borderPen != null ) borderPen.Dispose();
      shadowBrush = new SolidBrush( style.ShadowColor );
      highlightBrush = new SolidBrush( Color.Gray );
      // A selected shape is filled with the selection background color instead of the normal one.
      Color backColor = ( selected == true ) ? ( style.SelectionBackgroundColor ) : ( style.BackgroundColor );
      backgroundBrush = new SolidBrush( backColor );
      borderPen = new Pen( style.ForegroundColor, style.BorderWidth );
      borderPen.DashStyle = style.LineStyle;
      // Assigning DashPattern switches a GDI+ pen to DashStyle.Custom. Every non-solid style is
      // therefore drawn with style.LinePattern.
      if ( style.LineStyle != DashStyle.Solid )
        borderPen.DashPattern = style.LinePattern;
    }

    /// <summary>
    /// delivers the pen which is used to paint the border.
    /// </summary>
    protected Pen BorderPen
    {
      get { return borderPen; }
    }

    /// <summary>
    /// delivers the brush which is used to paint the background.
    /// </summary>
    protected Brush BackgroundBrush
    {
      get { return backgroundBrush; }
    }

    /// <summary>
    /// delivers the brush which is used to paint the dropshadow.
    /// </summary>
    protected Brush ShadowBrush
    {
      // The shadow brush is the gray highlight brush only when the last shadowed paint had Mode
      // bit 4096 set.
      get { return ( highlighted ) ? ( highlightBrush ) : ( shadowBrush ); }
    }


    /// <summary> basic function to calc and store the geometry of a figure, it will be called by all basic paint functions,
    /// if the given bounds are not equal to the cached bounds </summary>
    /// <param name="bounds">the bounds for which the geometry should be calculated</param>
    public virtual void calcGeometry( Rectangle bounds )
    {

    }

    /// <summary>
    /// paints the drop shadow.
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    public virtual void paintShadow(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style )
    {
    }

    /// <summary>
    /// paints the background.
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    /// <param name="selected">true, if shape is selected</param>
    public virtual void paintBackground(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style,
      Boolean selected )
    {

    }

    /// <summary>
    /// paints the border.
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    public virtual void paintBorder(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style )
    {
    }

    /// <summary>
    /// Every shape can define an inner bounds area, where the title and the contained
    /// shapes are painted.
    /// For computational convenience the coordinates are always valid, if they
    /// are relative to the upper left corner of the shape, not the upper
    /// corner of the view containing this shape.
    /// The implementation of the shape must use the bounds, the size indicates
    /// the size of the view, in which the shape is painted.
    /// </summary>
    /// <param name="oldInsets">dimesion of borders</param>
    /// <param name="size">the size to which the shape should be resized</param>
    /// <param name="forContent">if true, the insets are used to calculate the size
    /// of the shape.</param>
    /// <returns>new dimension of borders</returns>
    public virtual Insets correctInsets( Insets oldInsets, Size size, Boolean forContent )
    {
      // By default the insets are returned unchanged, whatever the size or forContent.
      return oldInsets;
    }

    /// <summary>
    /// Default implementation of IGeomFigure. Gives back the intersection point of the
    /// ellipse with the line from the center through the given coordinate .
    /// </summary>
    public virtual Point getConnectionPoint( Point fromPoint, Rectangle displayBox )
    {
      // The connection point lies on the ellipse inscribed in displayBox, in the direction from
      // its center toward fromPoint.
      return Util.Geom.AngleToPoint( displayBox, Util.Geom.PointToAngle( displayBox, fromPoint ) );
    }


    /// <summary>
    /// paints the shape for highlighted appearance.
    /// </summary>
    /// <param name="g">graphics of the view</param>
    /// <param name="bounds">the placement bounds of the shape</param>
    /// <param name="hlPen">the pen to be used for highlighted border</param>
    public virtual void paintHighlightBorder( IDiagramGraphics g, Rectangle bounds, Pen hlPen )
    {
      g.DrawRectangle( hlPen, bounds );
    }

    /// <summary>
    /// test, if given rectangle is present in cache.
    /// </summary>
    /// <param name="bounds">the node's current shape bounds</param>
    /// <returns>true, if the provided bounds are present in geometry cache</returns>
    public Boolean isBoundsCached( Rectangle bounds )
    {
      // Rectangle equality compares both location and size, so moving a shape without resizing it
      // still counts as a cache miss.
      return cachedBounds.Equals( bounds );
    }

    /// <summary>
    /// basic implementation of paintShadow, which calculates the geometry, if
    /// necessary and then calls <see cref="paintShadow"/>
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    protected void basicPaintShadow(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style )
    {
      basicCalcGeometry( bounds );
      paintShadow( g, bounds, style );
    }

    /// <summary>
    /// basic implementation of paintBackground, which calculates the geometry, if
    /// necessary and then calls <see cref="paintBackground"/>
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    /// <param name="selected">true, if shape is selected</param>
    protected void basicPaintBackground(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style,
      Boolean selected )
    {
      basicCalcGeometry( bounds );
      paintBackground( g, bounds, style, selected );
    }

    /// <summary>
    /// basic implementation of paintBorder, which calculates the geometry, if
    /// necessary and then calls <see cref="paintBorder"/>
    /// </summary>
    /// <param name="g">the graphics the figure should paint itself</param>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    /// <param name="style">the style of the shape</param>
    protected void basicPaintBorder(
      IDiagramGraphics g,
      Rectangle bounds,
      IShapeStyle style )
    {
      basicCalcGeometry( bounds );
      paintBorder( g, bounds, style );
    }

    /// <summary>
    /// internal function that calculates the geometry, if
    /// necessary. the function should be called to get the geometry.
    /// </summary>
    /// <param name="bounds">the proposed bounds of the node containing the figure</param>
    protected void basicCalcGeometry( Rectangle bounds )
    {
      // Empty bounds are always recalculated. Non-empty bounds are skipped only when they equal
      // the cached ones.
      if ( this.isBoundsCached( bounds ) && !bounds.IsEmpty )
        return;

      // The geometry is calculated before the bounds are cached, so if calcGeometry throws, those
      // bounds are not recorded.
      calcGeometry( bounds );
      cacheBounds( bounds );
    }

  }
}
