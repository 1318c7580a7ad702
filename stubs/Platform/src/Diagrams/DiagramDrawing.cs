// Stands in for the platform's diagram drawing: the diagram's root shape, a default style, graphics over
// System.Drawing.Graphics and the diagram view with zoom, rendering to a bitmap or PNG.
namespace Elrevia.Together.InternalAPI.Diagram
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;

  /// <summary>
  /// The diagram's own shape: it holds the shapes of the top-level elements and the links and
  /// paints them, nodes first.
  /// </summary>
  public partial class RootShape : IElementShapeContainer
  {
    private ArrayList shapes = new ArrayList();
    private ArrayList links = new ArrayList();
    private IShapeStyle style = new PlainStyle();
    private int id = -1;

    public event ShapeChangeHandler ShapeChanged;
    public event ShapeChangeHandler ShapeWillChange;
    public event ShapeChangeHandler SubShapeChanged;
    public event ShapeDisposeHandler ShapeDisposed;
    public event ShapeRequestHandler ShapeRequested;

    public int ID { get { return id; } set { id = value; } }

    public Rectangle DisplayBox
    {
      get
      {
        Rectangle r = Rectangle.Empty;
        foreach (IShape s in AllShapes)
          if (s.Visible)
            r = r.IsEmpty ? s.DisplayBox : Rectangle.Union(r, s.DisplayBox);
        return r.IsEmpty ? r : Rectangle.FromLTRB(Math.Min(0, r.Left), Math.Min(0, r.Top), r.Right, r.Bottom);
      }
    }

    public Rectangle PaintBox { get { return DisplayBox; } }
    public bool EventsLocked { get { return false; } set { } }
    public bool InFront { get { return false; } set { } }
    public bool Movable { get { return false; } set { } }
    public bool Resizable { get { return false; } set { } }
    public bool Connectable { get { return false; } set { } }
    public bool Selected { get { return false; } set { } }
    public bool Visible { get { return true; } set { } }
    public bool UserSize { get { return false; } set { } }
    public IShapeStyle Style { get { return style; } set { style = value; } }
    public IShapeInplace[] ShapeInplaces { get { return new IShapeInplace[0]; } }
    public IShapeInplace BaseShapeInplace { get { return null; } }
    public Point Location { get { return Point.Empty; } set { } }
    public Size Size { get { return DisplayBox.Size; } set { } }

    public ArrayList AllShapes
    {
      get
      {
        ArrayList all = new ArrayList(shapes);
        all.AddRange(links);
        return all;
      }
    }

    public void addElementShape(IElementShape shape, string metaclass)
    {
      if (!shapes.Contains(shape))
        shapes.Add(shape);
    }

    public void removeElementShape(IElementShape shape, string metaclass)
    {
      shapes.Remove(shape);
    }

    internal void addLink(IElementShape shape)
    {
      if (!links.Contains(shape))
        links.Add(shape);
    }

    internal void removeLink(IElementShape shape)
    {
      links.Remove(shape);
    }

    public bool containsElementShape(IElementShape shape) { return shapes.Contains(shape) || links.Contains(shape); }
    public int ElementShapeCount { get { return shapes.Count; } }
    public IEnumerator ElementShapeEnumerator { get { return new ArrayList(shapes).GetEnumerator(); } }

    public IEnumerator ReverseElementShapeEnumerator
    {
      get
      {
        ArrayList l = new ArrayList(shapes);
        l.Reverse();
        return l.GetEnumerator();
      }
    }

    public ICollection getElementShapeContainers() { return new ArrayList(); }
    public bool setPropertyValue(string propertyName, string propertyValue) { return false; }
    public void enableDecorator(IShapeDecorator decorator, bool enable) { }
    public ICollection getDecorators() { return null; }
    public IList getGraphicsArtifacts() { return new ArrayList(); }
    public Rectangle getHighlightBounds(Rectangle bounds) { return bounds; }
    public void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds) { }
    public IList getOuterHandles() { return new ArrayList(); }
    public IList getInnerHandles() { return new ArrayList(); }
    public void moveBy(Point offset) { }

    public void paint(IDiagramGraphics g)
    {
      foreach (IShape s in new ArrayList(shapes))
        if (s.Visible)
          s.paint(g);
      foreach (IShape s in new ArrayList(links))
        if (s.Visible)
          s.paint(g);
    }

    public void traverse(IShapeOperator oper, bool withoutElements)
    {
      oper.execute(this);
    }

    public void changed()
    {
      if (ShapeChanged != null)
        ShapeChanged(this, 0);
    }

    public void willChange()
    {
      if (ShapeWillChange != null)
        ShapeWillChange(this, 0);
    }

    public void ensureShown() { }
    public bool containsPoint(int x, int y) { return true; }
    public bool intersects(Rectangle box) { return true; }
    public Point getConnectionPoint(Point fromPoint) { return fromPoint; }

    public void dispose()
    {
      if (ShapeDisposed != null)
        ShapeDisposed(this);
    }

    public Size getMaximumSize() { return new Size(30000, 30000); }
    public Size getMaximumSize(int width) { return getMaximumSize(); }
    public Size getMinimumSize() { return Size.Empty; }
    public Size getMinimumSize(int width) { return Size.Empty; }
    public Size getPreferredSize() { return Size; }
    public Size getPreferredSize(int width) { return Size; }
  }

  /// <summary>
  /// The diagram's default style: black on white in the default font, dashes of 10 where a line is dashed.
  /// </summary>
  public partial class PlainStyle : IShapeStyle
  {
    private Font font = SystemFonts.DefaultFont;

    public event StyleChangedHandler StyleChanged;

    public Color BackgroundColor { get; set; } = Color.White;
    public Color BackgroundColorWOOpacity { get { return BackgroundColor; } }
    public float BorderWidth { get; set; } = 1;
    public Font Font { get { return font; } }
    public string FontName { get { return font.Name; } set { setFontPT(value, font.SizeInPoints, font.Style); } }
    public float FontSizeDiffPT { set { setFontPT(font.Name, font.SizeInPoints + value, font.Style); } }
    public float FontSizePT { get { return font.SizeInPoints; } set { setFontPT(font.Name, value, font.Style); } }
    public float FontSizePX { get { return font.SizeInPoints * 96f / 72f; } set { setFontPT(font.Name, value * 72f / 96f, font.Style); } }
    public FontStyle FontStyle { get { return font.Style; } set { setFontPT(font.Name, font.SizeInPoints, value); } }
    public Color ForegroundColor { get; set; } = Color.Black;
    public Color ForegroundColorWOOpacity { get { return ForegroundColor; } }
    public float[] LinePattern { get; set; } = { 10, 10 };
    public DashStyle LineStyle { get; set; } = DashStyle.Solid;
    public bool NeedDrawBorder { get; set; } = true;
    public bool NeedDropShadow { get; set; }
    public float Opacity { get; set; } = 1;
    public Color SelectionBackgroundColor { get; set; } = Color.White;
    public Color SelectionBackgroundColorWOOpacity { get { return SelectionBackgroundColor; } }
    public Color SelectionForegroundColor { get; set; } = Color.Blue;
    public Color SelectionForegroundColorWOOpacity { get { return SelectionForegroundColor; } }
    public Color ShadowColor { get; set; } = Color.Gray;
    public Color ShadowColorWOOpacity { get { return ShadowColor; } }
    public int ShadowDistance { get; set; } = 3;
    public bool UseDefaultBackColor { get; set; } = true;
    public bool UseDefaultForeColor { get; set; } = true;

    public void setFontPT(string name, float size, FontStyle style)
    {
      font = new Font(name, size, style, GraphicsUnit.Point);
      if (StyleChanged != null)
        StyleChanged();
    }

    public void setDefaultStyle(IShapeStyle style, bool subscribe)
    {
    }
  }

  /// <summary>
  /// Draws on a System.Drawing.Graphics. XOR drawing (rubber bands, drag outlines) is kept apart
  /// from the picture: drawing the same figure twice removes it again, as on screen.
  /// </summary>
  public partial class DiagramGraphics : IDiagramGraphics
  {
    private Graphics g;
    private int mode;
    private ArrayList xorFigures = new ArrayList();

    public DiagramGraphics(Graphics g)
    {
      this.g = g;
    }

    public Graphics Graphics { get { return g; } }
    public int Mode { get { return mode; } set { mode = value; } }
    public float DpiY { get { return g.DpiY; } }

    public void DrawEllipse(Pen pen, Rectangle r) { g.DrawEllipse(pen, r); }
    public void DrawEllipse(Pen pen, int x, int y, int w, int h) { g.DrawEllipse(pen, x, y, w, h); }
    public void FillEllipse(Brush brush, Rectangle r) { g.FillEllipse(brush, r); }
    public void FillEllipse(Brush brush, int x, int y, int w, int h) { g.FillEllipse(brush, x, y, w, h); }
    public void DrawRectangle(Pen pen, Rectangle r) { g.DrawRectangle(pen, r); }
    public void DrawRectangle(Pen pen, int x, int y, int w, int h) { g.DrawRectangle(pen, x, y, w, h); }
    public void FillRectangle(Brush brush, Rectangle r) { g.FillRectangle(brush, r); }
    public void FillRectangle(Brush brush, int x, int y, int w, int h) { g.FillRectangle(brush, x, y, w, h); }
    public void DrawPolygon(Pen pen, Point[] points) { g.DrawPolygon(pen, points); }
    public void FillPolygon(Brush brush, Point[] points) { g.FillPolygon(brush, points); }
    public void DrawPath(Pen pen, GraphicsPath path) { g.DrawPath(pen, path); }
    public void FillPath(Brush brush, GraphicsPath path) { g.FillPath(brush, path); }
    public void DrawLine(Pen pen, int x1, int y1, int x2, int y2) { g.DrawLine(pen, x1, y1, x2, y2); }
    public void DrawLine(Pen pen, Point p1, Point p2) { g.DrawLine(pen, p1, p2); }
    public void DrawLines(Pen pen, Point[] points) { if (points.Length > 1) g.DrawLines(pen, points); }
    public void DrawImage(Image image, int x, int y) { g.DrawImage(image, x, y); }
    public void DrawImage(Image image, int x, int y, int w, int h) { g.DrawImage(image, x, y, w, h); }
    public void DrawImage(Image image, float x, float y, float w, float h) { g.DrawImage(image, x, y, w, h); }
    public void DrawRectangle(Pen pen, float x, float y, float w, float h) { g.DrawRectangle(pen, x, y, w, h); }
    public void DrawString(string s, Font font, Brush brush, float x, float y) { g.DrawString(s, font, brush, x, y); }
    public void DrawString(string s, Font font, Brush brush, RectangleF layout) { g.DrawString(s, font, brush, layout); }
    public void DrawString(string s, Font font, Brush brush, RectangleF layout, StringFormat format) { g.DrawString(s, font, brush, layout, format); }
    public void DrawEllipse(Pen pen, RectangleF r) { g.DrawEllipse(pen, r); }
    public void DrawEllipse(Pen pen, float x, float y, float w, float h) { g.DrawEllipse(pen, x, y, w, h); }
    public void FillEllipse(Brush brush, RectangleF r) { g.FillEllipse(brush, r); }
    public void FillEllipse(Brush brush, float x, float y, float w, float h) { g.FillEllipse(brush, x, y, w, h); }
    public void DrawRectangle(Pen pen, RectangleF r) { g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height); }
    public void FillRectangle(Brush brush, RectangleF r) { g.FillRectangle(brush, r); }
    public void FillRectangle(Brush brush, float x, float y, float w, float h) { g.FillRectangle(brush, x, y, w, h); }
    public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) { g.DrawLine(pen, x1, y1, x2, y2); }
    public void DrawLine(Pen pen, PointF p1, PointF p2) { g.DrawLine(pen, p1, p2); }
    public void DrawPolygon(Pen pen, PointF[] points) { g.DrawPolygon(pen, points); }
    public void FillPolygon(Brush brush, PointF[] points) { g.FillPolygon(brush, points); }
    public void DrawLines(Pen pen, PointF[] points) { if (points.Length > 1) g.DrawLines(pen, points); }
    public Size MeasureString(string s, Font font) { return Size.Ceiling(g.MeasureString(s, font)); }
    public Size MeasureString(string s, Font font, int width) { return Size.Ceiling(g.MeasureString(s, font, width)); }
    public Rectangle GetClip() { return Rectangle.Round(g.ClipBounds); }
    public void SetClip(Rectangle r) { g.SetClip(r); }
    public void IntersectClip(Rectangle r) { g.IntersectClip(r); }

    private void toggle(object figure)
    {
      foreach (object f in xorFigures)
        if (f.Equals(figure))
        {
          xorFigures.Remove(f);
          return;
        }
      xorFigures.Add(figure);
    }

    public void DrawXORLine(Pen pen, Point p1, Point p2)
    {
      toggle(new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y));
    }

    public void DrawXORRectangle(Pen pen, Rectangle r)
    {
      if (!r.IsEmpty)
        toggle(r);
    }

    public void DrawXORPolygon(Pen pen, Point[] points)
    {
      toggle(string.Join(";", Array.ConvertAll(points, p => p.X + "," + p.Y)));
    }
  }

  /// <summary>
  /// A view of one diagram: zoom, scroll offset, the last click, and drawing the diagram to a
  /// bitmap or a PNG file.
  /// </summary>
  public partial class DiagramView : IDiagramView
  {
    private DiagramService diagram;
    private float zoom = 1;
    private Point offset = Point.Empty;
    private Size viewport = new Size(800, 600);
    private Point lastClick = Point.Empty;
    private Cursor cursor = Cursors.Default;
    private Control host = new Control();
    private DiagramGraphics graphics;
    private Hashtable highlights = new Hashtable();

    public DiagramView(DiagramService diagram)
    {
      this.diagram = diagram;
      graphics = new DiagramGraphics(Graphics.FromImage(new Bitmap(1, 1)));
    }

    internal void setDiagram(DiagramService diagram)
    {
      this.diagram = diagram;
    }

    public IDiagramService DiagramService { get { return diagram; } }
    public IDiagramGraphics DiagramGraphics { get { return graphics; } }
    public float ZoomFactor { get { return zoom; } set { zoom = value; } }
    public Point DiagramOffset { get { return offset; } set { offset = value; } }
    public Point MinimumOffset { get { return Point.Empty; } }

    public Point MaximumOffset
    {
      get
      {
        Rectangle r = DiagramBounds;
        return new Point(Math.Max(0, (int)(r.Right * zoom) - viewport.Width), Math.Max(0, (int)(r.Bottom * zoom) - viewport.Height));
      }
    }

    public Rectangle DiagramBounds { get { return diagram.RootShape.DisplayBox; } }
    public Rectangle ControlVisibleBounds { get { return new Rectangle(offset, viewport); } }
    public Size Viewport { get { return viewport; } set { viewport = value; } }
    public Point LastClick { get { return lastClick; } set { lastClick = value; } }
    public Cursor Cursor { get { return cursor; } set { cursor = value; } }

    public Point getGraphicsOrigin()
    {
      return new Point(-offset.X, -offset.Y);
    }

    public void zoomIn() { zoom = Math.Min(zoom * 1.25f, 8f); }
    public void zoomOut() { zoom = Math.Max(zoom / 1.25f, 0.1f); }
    public void setActualSize() { zoom = 1; }

    public void fitInWindow()
    {
      Rectangle r = DiagramBounds;
      if (r.Width <= 0 || r.Height <= 0)
        return;
      zoom = Math.Min((float)viewport.Width / r.Right, (float)viewport.Height / r.Bottom);
      offset = Point.Empty;
    }

    public void requestFocus() { host.Focus(); }
    public void showExternalControl(Control control) { host.Controls.Add(control); }
    public void disposeExternalControl(Control control) { host.Controls.Remove(control); }
    public void addHighlight(IShape shape, Rectangle bounds) { highlights[shape] = bounds; }
    public void removeHighlight(IShape shape) { highlights.Remove(shape); }

    /// <summary>
    /// The whole diagram, also what lies past its top or left edge, at the current zoom on a white
    /// background with a margin.
    /// </summary>
    public Bitmap render()
    {
      Rectangle r = DiagramBounds;
      int width = Math.Max(1, (int)Math.Ceiling((Math.Max(r.Right, 0) - r.Left + 20) * zoom));
      int height = Math.Max(1, (int)Math.Ceiling((Math.Max(r.Bottom, 0) - r.Top + 20) * zoom));
      Bitmap bitmap = new Bitmap(width, height);
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        g.Clear(Color.White);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.ScaleTransform(zoom, zoom);
        g.TranslateTransform(-r.Left, -r.Top);
        diagram.RootShape.paint(new DiagramGraphics(g));
      }
      return bitmap;
    }

    public void saveAsPng(string path)
    {
      using (Bitmap b = render())
        b.Save(path, ImageFormat.Png);
    }
  }
}
