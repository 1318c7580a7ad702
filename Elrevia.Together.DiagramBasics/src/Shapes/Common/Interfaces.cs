/*
 * Declares the contracts for node shapes that hold other shapes and leave child placement to a
 * layout manager, plus figures and icons that paint into a shape's bounds. ContainerNodeShape
 * calls layoutContainer from its layout pass. Its size queries take the matching get*LayoutSize
 * result and add the insets from getInsets.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
  using System;
  using System.Collections;
  using System.Drawing;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;

  public interface INodeShapeEx : INodeShape
  {
    /// <summary>
    /// A container passes each INodeShapeEx child the intersection of its own visible bounds and
    /// its ViewPort.
    /// </summary>
    void updateVisibleBounds(Rectangle bounds);
  }

  public interface IContainerNodeShape : INodeShapeEx, IShapeContainer
  {
    bool AutoVisible { get; set; }
    /// <summary>
    /// The implementation follows nested contents down to the innermost container; a null content,
    /// or the container itself, means the container.
    /// </summary>
    IContainerNodeShape ContentShape { get; set; }
    bool LayoutRoot { get; set; }
    ILayoutManager LayoutManager { get; set; }
    int ShapeCount { get; }
    void add(IShape shape);
    /// <summary>
    /// Constraints reach the layout manager only for INodeShapeEx children, and only when a manager
    /// is set.
    /// </summary>
    void add(IShape shape, object constraints);
    void remove(IShape shape);
    void addToContent(IShape shape);
    void removeFromContent(IShape shape);
    bool containsShape(IShape shape);
    void moveToFront(IShape shape);
    void moveToBack(IShape shape);
    /// <summary>
    /// Transparent containers return their insets unchanged; all others pass them through
    /// GeomFigure.correctInsets.
    /// </summary>
    Insets getInsets(Size size, bool forContent);
    void layout();
  }

  public interface ITextShapeEx : INodeShapeEx, ITextShape
  {
  }

  public interface ILayoutManager
  {
    void addLayoutComponent(INodeShapeEx component, object constraint);
    void removeLayoutComponent(INodeShapeEx component);
    /// <summary>
    /// The container adds its insets to the returned size.
    /// </summary>
    Size getMinimumLayoutSize(IContainerNodeShape target, int width);
    Size getPreferredLayoutSize(IContainerNodeShape target, int width);
    Size getMaximumLayoutSize(IContainerNodeShape target, int width);
    void layoutContainer(IContainerNodeShape target);
  }

  public interface IGeomFigure
  {
    Insets correctInsets(Insets oldInsets, Size size, Boolean forContent);
    Point getConnectionPoint(Point fromPoint, Rectangle displayBox);
    void paint(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, Boolean selected);
    void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds, Pen hlPen);
  }

  public interface IIcon
  {
    RectangleF getBounds(Rectangle shapeBounds);
    void paint(IDiagramGraphics g, Rectangle shapeBounds);
  }
}
