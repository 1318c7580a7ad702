// Stands in for the platform's diagram shape contracts (Elrevia.Together.OpenAPI3.Diagram.Shape):
// the interfaces the diagram framework's shapes implement and the diagram service draws through.
namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial interface IShape
  {
    event ShapeChangeHandler ShapeChanged;
    event ShapeChangeHandler ShapeWillChange;
    event ShapeChangeHandler SubShapeChanged;
    event ShapeDisposeHandler ShapeDisposed;
    event ShapeRequestHandler ShapeRequested;
    Rectangle DisplayBox { get; }
    Rectangle PaintBox { get; }
    bool EventsLocked { get; set; }
    bool InFront { get; set; }
    bool Movable { get; set; }
    bool Resizable { get; set; }
    bool Connectable { get; set; }
    bool Selected { get; set; }
    bool Visible { get; set; }
    bool UserSize { get; set; }
    IShapeStyle Style { get; set; }
    IShapeInplace[] ShapeInplaces { get; }
    IShapeInplace BaseShapeInplace { get; }
    void enableDecorator(IShapeDecorator decorator, bool enable);
    ICollection getDecorators();
    IList getGraphicsArtifacts();
    Rectangle getHighlightBounds(Rectangle bounds);
    void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds);
    IList getOuterHandles();
    void moveBy(Point offset);
    void paint(IDiagramGraphics g);
    void traverse(IShapeOperator oper, bool withoutElements);
    void changed();
    void willChange();
    void ensureShown();
    bool containsPoint(int x, int y);
    bool intersects(Rectangle box);
    Point getConnectionPoint(Point fromPoint);
    void dispose();
  }

  public partial interface IShapeStyle
  {
    event StyleChangedHandler StyleChanged;
    Color BackgroundColor { get; set; }
    Color BackgroundColorWOOpacity { get; }
    float BorderWidth { get; set; }
    Font Font { get; }
    string FontName { get; set; }
    float FontSizeDiffPT { set; }
    float FontSizePT { get; set; }
    float FontSizePX { get; set; }
    FontStyle FontStyle { get; set; }
    Color ForegroundColor { get; set; }
    Color ForegroundColorWOOpacity { get; }
    float[] LinePattern { get; set; }
    DashStyle LineStyle { get; set; }
    bool NeedDrawBorder { get; set; }
    bool NeedDropShadow { get; set; }
    float Opacity { get; set; }
    Color SelectionBackgroundColor { get; set; }
    Color SelectionBackgroundColorWOOpacity { get; }
    Color SelectionForegroundColor { get; set; }
    Color SelectionForegroundColorWOOpacity { get; }
    Color ShadowColor { get; set; }
    Color ShadowColorWOOpacity { get; }
    int ShadowDistance { get; set; }
    bool UseDefaultBackColor { get; set; }
    bool UseDefaultForeColor { get; set; }
    void setFontPT(string name, float size, FontStyle style);
    void setDefaultStyle(IShapeStyle style, bool subscribe);
  }

  public partial interface IElementShape : IShape
  {
    int ID { get; set; }
    bool setPropertyValue(string propertyName, string propertyValue);
  }

  public partial interface INodeShape : IShape
  {
    Point Location { get; set; }
    Size Size { get; set; }
    IList getInnerHandles();
    Size getMaximumSize();
    Size getMaximumSize(int width);
    Size getMinimumSize();
    Size getMinimumSize(int width);
    Size getPreferredSize();
    Size getPreferredSize(int width);
  }

  public partial interface ITextShape : INodeShape
  {
    string Text { get; set; }
  }

  public partial interface ILinkShape : IShape
  {
    IShape DestinationShape { get; set; }
    IShape SourceShape { get; set; }
    IList PointList { get; }
    void addPoint(Point p);
    ITextShape attachLabel(string propertyName, string propertyValue, int position);
    ITextShape attachLabel(string propertyName, string propertyValue, int position, IShapeInplace inplace);
    ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape);
    ITextShape attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape, IShapeInplace inplace);
    Point getPointAt(int index);
    void setPointAt(Point p, int index);
    int pointCount();
    void removePoints();
  }

  public partial interface IElementNodeShape : IElementShape, INodeShape
  {
  }

  public partial interface IElementLinkShape : IElementShape, ILinkShape
  {
  }

  public partial interface IElementShapeContainer : IElementNodeShape
  {
    ICollection getElementShapeContainers();
  }

  public partial interface IShapeInplace
  {
    INodeShape Shape { get; set; }
    string Type { get; }
    Reference Reference { get; set; }
    IDiagramOptions Options { get; set; }
    Rectangle Bounds { get; }
    Font Font { get; }
    string Text { get; }
    void OnEditFinished(string newValue);
  }

  public partial interface ILinkDecoration
  {
    void setFilled(bool filled);
    void paint(IDiagramGraphics g, Point p1, Point p2, Color foreground);
    Rectangle getBounds(Point p1, Point p2);
  }

  public partial interface ILinkShapeStyle
  {
    event StyleChangedHandler StyleChanged;
    ILinkDecoration EndDecoration { get; set; }
    ILinkDecoration StartDecoration { get; set; }
    DashStyle LineStyle { get; set; }
    Pen Pen { get; }
    void setEndDecoration(String id);
    void setStartDecoration(String id);
  }

  public partial interface IHandle
  {
    bool Enabled { get; set; }
    IShape Owner { get; }
    ITool Tool { get; }
    int Type { get; }
    bool containsPoint(int x, int y);
    void paint(IDiagramGraphics g);
  }

  public partial interface IShapeOperator
  {
    void changeLevel(IShape shape);
    void execute(IShape shape);
  }

  public partial interface IShapeDecorator
  {
    Rectangle getBounds(IShape shape);
    DecoratorApplicability isApplicable(IDiagramElement diagel);
    void paint(IShape shape, IDiagramGraphics g);
  }

  public partial interface IViewmap
  {
    IElementShape updateViewmap(IDiagramElement diagel);
    IElementShape viewmap(IDiagramElement diagel);
  }

  public partial interface INodeUpdater
  {
    IDiagramNode addElement(IDiagram diagram, Reference childRef, Hashtable linksToUpdate);
    void removeElement(IDiagramNode diagElem);
    void updateElement(IDiagramNode diagNode, Hashtable linksToUpdate);
    void updateViewmap(IDiagramElement diagElem);
  }

  public partial interface ILinkUpdater
  {
    IDiagramLink addElement(IDiagram diagram, Reference reference);
    void removeElement(IDiagramLink diagElem);
    void updateElement(IDiagramLink diagLink);
  }

  public partial interface IElementSorter
  {
    bool sort(IDiagramElement element, string metaclass, IDiagramOptions options);
  }

  public partial class Insets
  {
    public int top, left, bottom, right;

    public Insets(int top, int left, int bottom, int right)
    {
      this.top = top;
      this.left = left;
      this.bottom = bottom;
      this.right = right;
    }

    public static Insets Empty
    {
      get { return new Insets(0, 0, 0, 0); }
    }

    public int width
    {
      get { return left + right; }
    }

    public int height
    {
      get { return top + bottom; }
    }
  }
}
