// Stands in for the platform's diagram service contracts (Elrevia.Together.OpenAPI3.Diagram and
// .Diagram.Element): diagrams, views, selection, visibility, graphics, tools and their registries.
namespace Elrevia.Together.OpenAPI3.Diagram
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using Elrevia.Together.OpenAPI3.Config;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public delegate void DiagramBatch(params object[] data);

  public partial interface IDiagramGraphics
  {
    int Mode { get; set; }
    float DpiY { get; }
    Graphics Graphics { get; }
    void DrawEllipse(Pen pen, Rectangle r);
    void DrawEllipse(Pen pen, int x, int y, int w, int h);
    void FillEllipse(Brush brush, Rectangle r);
    void FillEllipse(Brush brush, int x, int y, int w, int h);
    void DrawRectangle(Pen pen, Rectangle r);
    void DrawRectangle(Pen pen, int x, int y, int w, int h);
    void FillRectangle(Brush brush, Rectangle r);
    void FillRectangle(Brush brush, int x, int y, int w, int h);
    void DrawPolygon(Pen pen, Point[] points);
    void FillPolygon(Brush brush, Point[] points);
    void DrawPath(Pen pen, GraphicsPath path);
    void FillPath(Brush brush, GraphicsPath path);
    void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
    void DrawLine(Pen pen, Point p1, Point p2);
    void DrawLines(Pen pen, Point[] points);
    void DrawImage(Image image, int x, int y);
    void DrawImage(Image image, int x, int y, int w, int h);
    void DrawImage(Image image, float x, float y, float w, float h);
    void DrawRectangle(Pen pen, float x, float y, float w, float h);
    void DrawString(string s, Font font, Brush brush, float x, float y);
    void DrawString(string s, Font font, Brush brush, RectangleF layout);
    void DrawString(string s, Font font, Brush brush, RectangleF layout, StringFormat format);
    Size MeasureString(string s, Font font);
    Size MeasureString(string s, Font font, int width);
    Rectangle GetClip();
    void SetClip(Rectangle r);
    void IntersectClip(Rectangle r);
    void DrawEllipse(Pen pen, RectangleF r);
    void DrawEllipse(Pen pen, float x, float y, float w, float h);
    void FillEllipse(Brush brush, RectangleF r);
    void FillEllipse(Brush brush, float x, float y, float w, float h);
    void DrawRectangle(Pen pen, RectangleF r);
    void FillRectangle(Brush brush, RectangleF r);
    void FillRectangle(Brush brush, float x, float y, float w, float h);
    void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
    void DrawLine(Pen pen, PointF p1, PointF p2);
    void DrawPolygon(Pen pen, PointF[] points);
    void FillPolygon(Brush brush, PointF[] points);
    void DrawLines(Pen pen, PointF[] points);
    void DrawXORLine(Pen pen, Point p1, Point p2);
    void DrawXORRectangle(Pen pen, Rectangle r);
    void DrawXORPolygon(Pen pen, Point[] points);
  }

  public partial interface IDiagramOptionSetter
  {
    void setOption(IDiagramService diagram, IConfigOption cfgOpt);
  }

  public partial interface IDiagramOptionHandler
  {
    void handleOption(IDiagramService diagram);
  }

  public partial interface IDiagramFilter
  {
    string Category { get; }
    bool isToHide(IDiagramElement diagramElement);
  }

  public partial interface IToolFactory
  {
    ITool createTool();
  }

  public partial interface ITool
  {
    bool Activatable { get; set; }
    IDiagramView DiagramView { get; set; }
    void DragDrop(DragEventArgs evt);
    void DragOver(DragEventArgs evt);
    void KeyDown(KeyEventArgs evt);
    void MouseDown(MouseEventArgs evt);
    void MouseDrag(MouseEventArgs evt);
    void MouseMove(MouseEventArgs evt);
    void MouseUp(MouseEventArgs evt);
    void deactivate();
    void setData(object[] data);
  }

  public partial interface IInplaceEditor
  {
    event InplaceEventHandler InplaceCanceled;
    event InplaceEventHandler InplaceFinished;
    event InplaceEventHandler InplaceFocusLost;
    bool OnTranslateAccelerator(Keys key);
    string Value { get; set; }
    Control getControl();
    void setBounds(Rectangle bounds);
    void setFont(Font font);
  }

  public partial interface IDiagramSelection
  {
    int SelectedCount { get; }
    IDiagramElement SelectedDiagramElement { get; }
    ICollection SelectedDiagramElements { get; }
    void addSelection(IDiagramElement element);
    void addSelection(ICollection elements);
    void removeSelection(IDiagramElement element);
    void setSelection(IDiagramElement element);
    void clearSelection();
    bool isSelected(IDiagramElement element);
    void selectAllNodes();
  }

  public partial interface IDiagramVisibility
  {
    void enableFilter(string category, bool enable);
    bool IsElementFiltered(IDiagramElement element);
    void markHidddenElement(IDiagramElement element, bool hidden);
    void updateVisibility();
    void updateVisibility(IDiagramElement element);
    IDiagramElement[] hiddenElements();
  }

  public partial interface ILayoutUtility
  {
    Point[] calculateLink(IDiagramLink link, Point point, int pointIndex, bool lazy);
  }

  public partial interface IDiagramService
  {
    ReferenceCollection DiagramReference { get; }
    string DiagramMetaclass { get; }
    string DiagramViewtype { get; }
    IDiagramNode RootDiagramNode { get; }
    IDiagramSelection DiagramSelection { get; }
    IDiagramVisibility DiagramVisibility { get; }
    IDiagramOptions Options { get; }
    IShapeStyle Style { get; }
    ILayoutUtility LayoutUtility { get; }
    Size GridSize { get; set; }
    bool ShowGrid { get; set; }
    bool SnapToGrid { get; set; }
    bool ShowPageBorders { get; set; }
    bool CompartmentAsLine { get; set; }
    void execute(DiagramBatch batch, params object[] data);
    void execute(int mode, DiagramBatch batch, params object[] data);
    IDiagramElement findElement(int x, int y, bool withLinks);
    IDiagramElement findElement(int x, int y);
    IHandle findOuterHandle(int x, int y);
    IHandle findHandle(int x, int y);
    IDiagramElement getDiagramElement(int id);
    Point getNearestGridPoint(int x, int y);
  }

  public partial interface IDiagramModel
  {
    IDiagramNode createDiagramNode(Reference reference);
    IDiagramLink createDiagramLink(Reference reference);
    void addDiagramElement(IDiagramElement element, IDiagramNode container);
    void removeDiagramElement(IDiagramElement element);
    void assignShapeToElement(IDiagramElement element, IElementShape shape);
    void registerMovableElement(IDiagramElement element, int status);
    void unregisterMovableElement(IDiagramElement element);
  }

  public partial interface IDiagram : IDiagramService, IDiagramModel
  {
    void layout();
    void routeLinks(ICollection ids);
    void optimizeAllShapeSizes();
    void optimizeSelectedShapeSizes();
  }

  public partial interface IDiagramView
  {
    IDiagramService DiagramService { get; }
    IDiagramGraphics DiagramGraphics { get; }
    float ZoomFactor { get; }
    Point DiagramOffset { get; set; }
    Point MinimumOffset { get; }
    Point MaximumOffset { get; }
    Rectangle DiagramBounds { get; }
    Rectangle ControlVisibleBounds { get; }
    Point LastClick { get; }
    Cursor Cursor { get; set; }
    Point getGraphicsOrigin();
    void zoomIn();
    void zoomOut();
    void setActualSize();
    void fitInWindow();
    void requestFocus();
    void showExternalControl(Control control);
    void disposeExternalControl(Control control);
    void addHighlight(IShape shape, Rectangle bounds);
    void removeHighlight(IShape shape);
  }

  public partial interface IDiagramFacilities
  {
    IViewmap getViewmap(string metaclass, string diagramMetaclass, string language);
    INodeUpdater getNodeUpdater(string metaclass, IDiagram diagram);
    ILinkUpdater getLinkUpdater(string metaclass, IDiagram diagram);
    IDiagramUpdater getDiagramUpdater(string diagramMetaclass);
    ITool getTool(string toolType, string elementMetaclass, string diagramMetaclass, string viewtype);
    IInplaceEditor getInplaceEditor(string type);
    IElementSorter getElementSorter(string containerMetaclass, string childMetaclass);
    ICollection getDecorators(string name, object[] context);
  }

  public partial interface IDiagramManager
  {
    IDiagramFacilities Facilities { get; }
    IDiagram ActiveDiagram { get; }
    IDiagramView ActiveDiagramView { get; }
    IDiagram createDiagram(ReferenceCollection diagram);
    IDiagram getDiagram(int id);
    IDiagramView getDiagramView(int id);
    IDiagramService[] getDiagrams(Entity scope);
    IDiagramService[] getDiagrams(int scope);
    IDiagramView openDiagram(int id);
    void rebuildDiagram(int id);
    void showElementOnDiagram(Elrevia.Together.OpenAPI3.Model.Elements.Element element);
    void updateDiagramViewmaps(int id);
    IDiagramElement findElementById(int id);
  }
}

namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Element;

  public partial interface IShapeContainer
  {
    IList Shapes { get; }
  }

  public partial interface IElementShapeContainer
  {
    void addElementShape(IElementShape shape, string metaclass);
    void removeElementShape(IElementShape shape, string metaclass);
    bool containsElementShape(IElementShape shape);
    int ElementShapeCount { get; }
    IEnumerator ElementShapeEnumerator { get; }
    IEnumerator ReverseElementShapeEnumerator { get; }
  }

  public partial interface IDiagramUpdater
  {
    void updateTotal(IDiagram diagram);
    void updateByDelta(IDiagram diagram);
  }

  public partial interface IElementUpdater
  {
  }

}

namespace Elrevia.Together.OpenAPI3.Diagram.Element
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial interface IDiagramElement
  {
    IDiagram Diagram { get; }
    IDiagramNode ContainerHolder { get; }
    Entity ElementEntity { get; }
    Reference ElementReference { get; }
    int EntityId { get; }
    string Metaclass { get; }
    IElementShape Shape { get; }
    bool IsDeleted();
    string getEntityProperty(string name);
    string getReferenceProperty(string name);
    void setReferenceProperty(string name, string value);
  }

  public partial interface IDiagramNode
  {
    IElementNodeShape NodeShape { get; }
    ICollection Elements { get; }
    ICollection Nodes { get; }
    ICollection Links { get; }
    bool canBeContainer();
  }

  public partial interface IDiagramLink
  {
    IDiagramElement Source { get; set; }
    IDiagramElement Destination { get; set; }
    IElementLinkShape LinkShape { get; }
  }

  public partial interface IDiagramOptions
  {
    object getOption(string name);
    void setOption(string name, object value);
  }

  public partial interface IDiagramEventItem
  {
    int ElementId { get; }
    IDiagramElement DiagramElement { get; }
  }

  public partial interface IDiagramEventGroup
  {
    IDiagramEventItem[] getEventItems(int category);
  }
}

namespace Elrevia.Together.OpenAPI3.Inspector
{
  public partial interface IPropertyValueConverter
  {
    string ConvertToDisplayValue(string value);
    string ConvertToValue(string displayValue);
  }
}
