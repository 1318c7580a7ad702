// Stands in for the platform's diagram service (continued): the diagram, its elements by id, hit testing,
// handles, grid, layout, link routing and shape size optimisation.
namespace Elrevia.Together.InternalAPI.Diagram
{
  using System;
  using System.Collections;
  using System.Drawing;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  internal class DiagramConfig
  {
    internal static Elrevia.Together.OpenAPI3.Config.IConfigOption GetDefault(string name)
    {
      return Elrevia.Together.OpenAPI3.Config.ConfigAccess.getInstance().getDefaultLevel().getOption(name);
    }
  }

  /// <summary>
  /// One open diagram: its elements by entity id, the root node for the diagram itself, and the
  /// drawing settings.
  /// </summary>
  public partial class DiagramService : IDiagram
  {
    private ReferenceCollection reference;
    private Hashtable elements = new Hashtable();
    private ArrayList order = new ArrayList();
    private ArrayList unplaced = new ArrayList();
    private DiagramNode root;
    private RootShape rootShape;
    private DiagramSelection selection;
    private DiagramVisibility visibility;
    private DiagramOptions options = new DiagramOptions();
    private IShapeStyle style;
    private LayoutUtility layoutUtility = new LayoutUtility();
    private Size gridSize = new Size(10, 10);
    private bool showGrid, snapToGrid, showPageBorders, compartmentAsLine;

    /// <summary>The view type the diagram was built for; a diagram switched to another is built again.</summary>
    internal readonly string viewType;

    public DiagramService(ReferenceCollection reference)
    {
      this.reference = reference;
      viewType = reference.getPropertyValue("ViewType");
      selection = new DiagramSelection(this);
      visibility = new DiagramVisibility(this);
      root = new DiagramNode(this, reference);
      rootShape = new RootShape();
      style = rootShape.Style;
      root.shape = rootShape;
      rootShape.ID = root.EntityId;
      elements[root.EntityId] = root;
      order.Add(root);
    }

    public ReferenceCollection DiagramReference { get { return reference; } }
    public string DiagramMetaclass { get { return reference.getUniqueName().getMetaclass(); } }
    public string DiagramViewtype { get { return reference.getPropertyValue("$viewtype"); } }
    public IDiagramNode RootDiagramNode { get { return root; } }
    public RootShape RootShape { get { return rootShape; } }
    public IDiagramSelection DiagramSelection { get { return selection; } }
    public IDiagramVisibility DiagramVisibility { get { return visibility; } }
    public IDiagramOptions Options { get { return options; } }
    public IShapeStyle Style { get { return style; } }
    public ILayoutUtility LayoutUtility { get { return layoutUtility; } }
    public Size GridSize { get { return gridSize; } set { gridSize = value; } }
    public bool ShowGrid { get { return showGrid; } set { showGrid = value; } }
    public bool SnapToGrid { get { return snapToGrid; } set { snapToGrid = value; } }
    public bool ShowPageBorders { get { return showPageBorders; } set { showPageBorders = value; } }
    public bool CompartmentAsLine { get { return compartmentAsLine; } set { compartmentAsLine = value; } }

    public ICollection AllElements
    {
      get { return new ArrayList(order); }
    }

    public void execute(DiagramBatch batch, params object[] data)
    {
      batch(data);
      DiagramManager.Instance.update();
    }

    /// <summary>
    /// The mode tells how the change is announced; here every batch is followed by an update.
    /// </summary>
    public void execute(int mode, DiagramBatch batch, params object[] data)
    {
      execute(batch, data);
    }

    public IDiagramElement getDiagramElement(int id)
    {
      return elements[id] as IDiagramElement;
    }

    /// <summary>
    /// The topmost visible element at the point: links first when asked for, then the innermost
    /// node; the root when nothing else is there.
    /// </summary>
    public IDiagramElement findElement(int x, int y, bool withLinks)
    {
      if (withLinks)
        for (int i = order.Count - 1; i >= 0; i--)
        {
          IDiagramLink l = order[i] as IDiagramLink;
          if (l != null && l.Shape != null && l.Shape.Visible && l.Shape.containsPoint(x, y))
            return l;
        }
      IDiagramElement found = root;
      int foundDepth = -1;
      for (int i = order.Count - 1; i >= 0; i--)
      {
        IDiagramNode n = order[i] as IDiagramNode;
        if (n == null || n == root || n.Shape == null || !n.Shape.Visible || !n.Shape.DisplayBox.Contains(x, y))
          continue;
        int depth = 0;
        for (IDiagramNode c = n.ContainerHolder; c != null; c = c.ContainerHolder)
          depth++;
        if (depth > foundDepth)
        {
          found = n;
          foundDepth = depth;
        }
      }
      return found;
    }

    public IDiagramElement findElement(int x, int y)
    {
      return findElement(x, y, true);
    }

    public IHandle findOuterHandle(int x, int y)
    {
      foreach (IDiagramElement e in selection.SelectedDiagramElements)
      {
        if (e.Shape == null || !e.Shape.Visible)
          continue;
        IList handles = e.Shape.getOuterHandles();
        if (handles != null)
          foreach (IHandle h in handles)
            if (h.Enabled && h.containsPoint(x, y))
              return h;
      }
      return null;
    }

    public IHandle findHandle(int x, int y)
    {
      IHandle h = findOuterHandle(x, y);
      if (h != null)
        return h;
      foreach (IDiagramElement e in AllElements)
      {
        INodeShape node = e.Shape as INodeShape;
        if (node == null || !node.Visible)
          continue;
        IList handles = node.getInnerHandles();
        if (handles != null)
          foreach (IHandle inner in handles)
            if (inner.Enabled && inner.containsPoint(x, y))
              return inner;
      }
      return null;
    }

    public Point getNearestGridPoint(int x, int y)
    {
      if (!snapToGrid || gridSize.Width <= 0 || gridSize.Height <= 0)
        return new Point(x, y);
      return new Point((int)Math.Round((double)x / gridSize.Width) * gridSize.Width,
                       (int)Math.Round((double)y / gridSize.Height) * gridSize.Height);
    }

    public IDiagramNode createDiagramNode(Reference reference)
    {
      return new DiagramNode(this, reference);
    }

    public IDiagramLink createDiagramLink(Reference reference)
    {
      return new DiagramLink(this, reference);
    }

    public void addDiagramElement(IDiagramElement element, IDiagramNode container)
    {
      DiagramElement e = (DiagramElement)element;
      if (e.container != null && e.container != container)
        e.container.children.Remove(e);
      e.container = (DiagramNode)container;
      if (container != null && !e.container.children.Contains(e))
        e.container.children.Add(e);
      elements[e.EntityId] = e;
      if (!order.Contains(e))
        order.Add(e);
    }

    public void removeDiagramElement(IDiagramElement element)
    {
      DiagramElement e = (DiagramElement)element;
      foreach (IDiagramElement child in new ArrayList(e is DiagramNode ? ((DiagramNode)e).children : new ArrayList()))
        removeDiagramElement(child);
      detachShape(e);
      if (e.container != null)
        e.container.children.Remove(e);
      selection.removeSelection(e);
      elements.Remove(e.EntityId);
      order.Remove(e);
    }

    private void detachShape(DiagramElement e)
    {
      if (e.shape == null)
        return;
      if (e is IDiagramLink)
        rootShape.removeLink(e.shape);
      else if (e.container != null && e.container.shape is IElementShapeContainer)
        ((IElementShapeContainer)e.container.shape).removeElementShape(e.shape, e.Metaclass);
    }

    /// <summary>
    /// Element nodes on the diagram itself, and nodes that hold other elements, can be moved,
    /// resized and linked and are laid out, by the node on the diagram itself that holds them;
    /// nodes inside compartments cannot.
    /// </summary>
    public void assignShapeToElement(IDiagramElement element, IElementShape shape)
    {
      DiagramElement e = (DiagramElement)element;
      detachShape(e);
      e.shape = shape;
      if (shape == null)
        return;
      shape.ID = e.EntityId;
      if (e is IDiagramNode && (e.container == root || shape is IElementShapeContainer))
      {
        shape.Movable = true;
        shape.Resizable = true;
        shape.Connectable = true;
        // A movable shape takes the diagram's style, as the viewmaps give it, and shows the
        // colours its reference keeps.
        shape.Style.setDefaultStyle(style, false);
        shape.setPropertyValue("background_color", e.getReferenceProperty("background_color"));
        shape.setPropertyValue("foreground_color", e.getReferenceProperty("foreground_color"));
        // One on the diagram itself lays out its own parts, and the nodes in it, again whenever one
        // of them changes.
        System.Reflection.PropertyInfo layoutRoot = shape.GetType().GetProperty("LayoutRoot");
        if (layoutRoot != null && layoutRoot.CanWrite && e.container == root)
          layoutRoot.SetValue(shape, true, null);
      }
      else if (e is IDiagramNode && e.container != root && e.container.container != root && !unsized.Contains(e) && Unsized(e.getReferenceProperty("bounds")))
        unsized.Add(e);
      if (e is IDiagramLink)
        rootShape.addLink(shape);
      else if (e.container != null && e.container.shape is IElementShapeContainer)
        ((IElementShapeContainer)e.container.shape).addElementShape(shape, e.Metaclass);
    }

    /// <summary>
    /// A node on the diagram itself that comes without a place of its own (status 2) waits for one
    /// until its update has added it whole (see placeUnplaced). The diagram keeps the ends of a
    /// link on the shapes it joins, from the time the link is placed and whenever one of them
    /// changes: an end its shape has left goes back to the border, while the points the link's
    /// owner sets stay; a link without points of its own runs straight between them, or loops out of its
    /// shape's top right when it joins a shape to itself.
    /// </summary>
    public void registerMovableElement(IDiagramElement element, int status)
    {
      ((DiagramElement)element).movableStatus = status;
      if (status == 2 && element is IDiagramNode && ((DiagramElement)element).container == root && !unplaced.Contains(element))
        unplaced.Add(element);
      else if (status == 0 && element is IDiagramNode && !unsized.Contains(element) && Unsized(element.getReferenceProperty("bounds")))
        unsized.Add(element);
      IDiagramLink link = element as IDiagramLink;
      if (link == null || link.LinkShape == null)
        return;
      placeUnplaced();
      foreach (IShape participant in new IShape[] { link.LinkShape.SourceShape, link.LinkShape.DestinationShape })
        if (participant != null)
        {
          participant.ShapeChanged -= participantChanged;
          participant.ShapeChanged += participantChanged;
        }
      connect(link.LinkShape, null);
    }

    /// <summary>
    /// A node the update has added with all its parts has laid itself out at its real size: each
    /// one that came without a place is then put apart from the others, before the first link is
    /// laid between nodes or when the update is done. A diagram that has a layout of its own is
    /// laid out by it instead, and a default diagram first filled (none of its nodes placed) by the
    /// layout engine, as a full layout does, once its update is done. One whose stored bounds give
    /// a place but no size (a node dropped in a node) gets its real size stored the same way, placed
    /// apart from the other nodes there, and each container that holds it, the nearest first, lays out
    /// its children again, growing to hold it, and keeps its new size in its bounds. An item made in the
    /// compartment of a node that lies in a node (a shape that is not movable) keeps its place there
    /// and is stored with its size the same way, so the node it grows and that node's containers are
    /// laid out again and keep their new sizes.
    /// </summary>
    internal void placeUnplaced(bool updated = false)
    {
      while (unsized.Count > 0)
      {
        IDiagramNode node = (IDiagramNode)unsized[0];
        unsized.RemoveAt(0);
        INodeShape shape = node.Shape as INodeShape;
        string[] bounds = (node.getReferenceProperty("bounds") ?? "").Split(',');
        if (elements[node.EntityId] == node && shape != null && bounds.Length == 4)
        {
          Size size = shape.Size.IsEmpty ? shape.getPreferredSize() : shape.Size;
          shape.Size = size;
          Point at = apartInContainer((DiagramElement)node, new Point(int.Parse(bounds[0]), int.Parse(bounds[1])));
          node.setReferenceProperty("bounds", at.X + "," + at.Y + "," + size.Width + "," + size.Height);
          IElementShape holder = ((DiagramElement)node).container.shape;
          System.Reflection.MethodInfo layout = holder == null || ((DiagramElement)node).container == root ? null : holder.GetType().GetMethod("layout", Type.EmptyTypes);
          for (DiagramElement c = ((DiagramElement)node).container; layout != null && c != root; c = c.container)
          {
            System.Reflection.MethodInfo grow = c.shape == null ? null : c.shape.GetType().GetMethod("layout", Type.EmptyTypes);
            if (grow != null)
              grow.Invoke(c.shape, null);
            storeSize(c);
          }
        }
      }
      if (unplaced.Count == 0)
        return;
      bool laidOut = DiagramManager.LayoutFactory(this) != null;
      if (!laidOut && Layouter != null && ReferenceCollection.IsDefault(reference) && unplaced.Count == root.Nodes.Count)
      {
        if (updated)
        {
          unplaced.Clear();
          layout();
        }
        return;
      }
      while (unplaced.Count > 0)
      {
        IDiagramNode node = (IDiagramNode)unplaced[0];
        unplaced.RemoveAt(0);
        if (!laidOut && elements[node.EntityId] == node)
          placeApart(node);
      }
    }

    /// <summary>
    /// The first place, in rows from the top left, where the node keeps a gap to every other
    /// visible node on the diagram itself that has its place; its bounds are stored there.
    /// </summary>
    private void placeApart(IDiagramNode node)
    {
      const int gap = 40, width = 800;
      INodeShape shape = node.Shape as INodeShape;
      if (shape == null)
        return;
      Size size = shape.Size.IsEmpty ? shape.getPreferredSize() : shape.Size;
      ArrayList taken = new ArrayList();
      foreach (IDiagramNode other in root.Nodes)
        if (other != node && !unplaced.Contains(other) && other.Shape != null && other.Shape.Visible)
          taken.Add(Rectangle.Inflate(other.Shape.DisplayBox, gap, gap));
      for (int y = gap; ; y += gap / 2)
        for (int x = gap; x == gap || x + size.Width <= width; x += gap / 2)
        {
          Rectangle place = new Rectangle(new Point(x, y), size);
          bool free = true;
          foreach (Rectangle r in taken)
            free &= !r.IntersectsWith(place);
          if (!free)
            continue;
          shape.Location = place.Location;
          node.setReferenceProperty("bounds", x + "," + y + "," + size.Width + "," + size.Height);
          return;
        }
    }

    private ArrayList unsized = new ArrayList();

    /// <summary>
    /// The place in its container's content area (given where it was dropped), relative to that
    /// area, where a node made in a node keeps a gap to the container's other children: there,
    /// pulled back left as far as it must to lie within the width the area takes with the node at
    /// its top left (a container grows down to hold it), or moved down below those it would cover.
    /// An item in a compartment keeps the place it is given.
    /// </summary>
    private Point apartInContainer(DiagramElement node, Point at)
    {
      const int gap = 10;
      if (node.container == root || !node.Shape.Movable)
        return at;
      Rectangle place = node.Shape.DisplayBox;
      Point origin = new Point(place.X - Math.Max(at.X, 0), place.Y - Math.Max(at.Y, 0));
      IElementShape holder = node.container.shape;
      System.Reflection.PropertyInfo content = holder.GetType().GetProperty("ContentShape");
      System.Reflection.MethodInfo layout = holder.GetType().GetMethod("layout", Type.EmptyTypes);
      IShape area = content == null ? null : content.GetValue(holder, null) as IShape;
      if (area != null && layout != null)
      {
        ((INodeShape)node.Shape).Location = origin;
        layout.Invoke(holder, null);
        place.X = Math.Max(origin.X, Math.Min(place.X, area.DisplayBox.Right - (node.Shape.PaintBox.Right - origin.X)));
      }
      ArrayList taken = new ArrayList();
      foreach (DiagramElement other in node.container.children)
        if (other != node && other is IDiagramNode && !unsized.Contains(other) && other.Shape != null && other.Shape.Visible)
          taken.Add(Rectangle.Inflate(other.Shape.DisplayBox, gap, gap));
      for (bool moved = true; moved; )
      {
        moved = false;
        foreach (Rectangle r in taken)
          if (r.IntersectsWith(place))
          {
            place.Y = r.Bottom;
            moved = true;
          }
      }
      ((INodeShape)node.Shape).Location = place.Location;
      return new Point(place.X - origin.X, place.Y - origin.Y);
    }

    /// <summary>Stored bounds that give a place but an empty size.</summary>
    private static bool Unsized(string bounds)
    {
      string[] parts = bounds == null ? new string[0] : bounds.Split(',');
      return parts.Length == 4 && parts[2].Trim() == "0" && parts[3].Trim() == "0";
    }

    internal bool connecting;

    private void participantChanged(IShape shape, int category)
    {
      foreach (IDiagramElement e in AllElements)
      {
        IDiagramLink link = e as IDiagramLink;
        if (!connecting && link != null && link.LinkShape != null && (link.LinkShape.SourceShape == shape || link.LinkShape.DestinationShape == shape))
          connect(link.LinkShape, shape);
      }
    }

    private void connect(ILinkShape link, IShape moved)
    {
      IShape source = link.SourceShape, destination = link.DestinationShape;
      if (source == null || destination == null || connecting)
        return;
      connecting = true;
      try
      {
        int n = link.pointCount();
        if (n < 2 || source == destination && n == 2 && link.getPointAt(0) == link.getPointAt(1))
        {
          Rectangle s = source.DisplayBox, d = destination.DisplayBox;
          Point[] points = source == destination
            ? new Point[] { new Point(s.Right - s.Width / 4, s.Top), new Point(s.Right - s.Width / 4, s.Top - 20), new Point(s.Right + 20, s.Top - 20), new Point(s.Right + 20, s.Top + s.Height / 4), new Point(s.Right, s.Top + s.Height / 4) }
            : new Point[] { source.getConnectionPoint(center(d)), destination.getConnectionPoint(center(s)) };
          link.removePoints();
          foreach (Point p in points)
            link.addPoint(p);
          return;
        }
        if (source == destination && n > 2)
          return;
        if (moved != destination && !touches(source, link.getPointAt(0)))
          link.setPointAt(source.getConnectionPoint(n > 2 ? link.getPointAt(1) : center(destination.DisplayBox)), 0);
        if (moved != source && !touches(destination, link.getPointAt(n - 1)))
          link.setPointAt(destination.getConnectionPoint(n > 2 ? link.getPointAt(n - 2) : center(source.DisplayBox)), n - 1);
      }
      finally
      {
        connecting = false;
      }
    }

    private static bool touches(IShape shape, Point end)
    {
      Rectangle box = shape.DisplayBox;
      box.Inflate(1, 1);
      return box.Contains(end);
    }

    private static Point center(Rectangle r)
    {
      return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
    }

    public void unregisterMovableElement(IDiagramElement element)
    {
      ((DiagramElement)element).movableStatus = -1;
      unplaced.Remove(element);
      unsized.Remove(element);
    }

    /// <summary>
    /// Lays the diagram out through the installed layout engine and stores the new bounds of the
    /// top-level nodes (a node in a node keeps its place there) and link points in the references. Without an engine it places the top-level nodes left to
    /// right in rows, keeps their sizes, stores the new bounds and routes every link straight.
    /// </summary>
    public void layout()
    {
      if (Layouter != null)
      {
        Layouter.layout(this);
        foreach (IDiagramElement e in AllElements)
        {
          IDiagramLink link = e as IDiagramLink;
          if (e == root || e.Shape == null || link == null && ((DiagramElement)e).container != root)
            continue;
          if (link == null)
          {
            Rectangle r = e.Shape.DisplayBox;
            e.setReferenceProperty("bounds", r.X + "," + r.Y + "," + r.Width + "," + r.Height);
          }
          else
            storePoints(link);
        }
        return;
      }
      const int gap = 40;
      int x = gap, y = gap, rowHeight = 0, width = 800;
      foreach (IDiagramNode node in root.Nodes)
      {
        INodeShape shape = node.Shape as INodeShape;
        if (shape == null || !shape.Visible)
          continue;
        Size size = shape.Size;
        if (x > gap && x + size.Width > width)
        {
          x = gap;
          y += rowHeight + gap;
          rowHeight = 0;
        }
        shape.Location = new Point(x, y);
        node.setReferenceProperty("bounds", x + "," + y + "," + size.Width + "," + size.Height);
        x += size.Width + gap;
        rowHeight = Math.Max(rowHeight, size.Height);
      }
      routeLinks(null);
    }

    private static void storePoints(IDiagramLink link)
    {
      string points = "";
      for (int i = 0; i < link.LinkShape.pointCount(); i++)
      {
        Point p = link.LinkShape.getPointAt(i);
        points += (i > 0 ? "," : "") + p.X + "," + p.Y;
      }
      link.setReferenceProperty("LinkPoints", points.Length > 0 ? points : null);
    }

    /// <summary>
    /// Routes the given links (all links for null) through the installed layout engine and stores
    /// their points; without an engine it drops their bend points, so each runs straight between
    /// the shapes it joins.
    /// </summary>
    public void routeLinks(ICollection ids)
    {
      ArrayList links = new ArrayList();
      foreach (IDiagramElement e in AllElements)
        if (e is IDiagramLink && ((IDiagramLink)e).LinkShape != null && (ids == null || contains(ids, e.EntityId)))
          links.Add(e);
      if (Layouter != null)
      {
        Layouter.routeLinks(this, ids == null ? null : links);
        foreach (IDiagramLink link in links)
          storePoints(link);
        return;
      }
      foreach (IDiagramLink link in links)
      {
        link.LinkShape.willChange();
        link.LinkShape.removePoints();
        link.LinkShape.UserSize = false;
        connect(link.LinkShape, null);
        link.LinkShape.changed();
        link.setReferenceProperty("LinkPoints", null);
      }
    }

    private static bool contains(ICollection ids, int id)
    {
      foreach (object o in ids)
        if (o is int && (int)o == id)
          return true;
      return false;
    }

    public void optimizeAllShapeSizes()
    {
      optimize(AllElements);
    }

    public void optimizeSelectedShapeSizes()
    {
      optimize(selection.SelectedDiagramElements);
    }

    /// <summary>
    /// Gives each resizable node of the list its preferred size and stores it in its bounds; a node
    /// in a node keeps the place its bounds give in its container.
    /// </summary>
    private void optimize(ICollection list)
    {
      foreach (IDiagramElement e in list)
      {
        INodeShape shape = e.Shape as INodeShape;
        if (shape == null || e == root || !shape.Resizable)
          continue;
        shape.UserSize = false;
        shape.Size = shape.getPreferredSize();
        storeSize((DiagramElement)e);
        e.setReferenceProperty("UserSize", bool.FalseString);
      }
    }

    /// <summary>
    /// Stores a node's drawn size in its bounds: a top-level node with its drawn place, a node in a
    /// node with the place its bounds give in its container.
    /// </summary>
    private void storeSize(DiagramElement e)
    {
      Rectangle r = e.Shape.DisplayBox;
      string[] at = e.container == root ? new string[] { r.X.ToString(), r.Y.ToString() } : (e.getReferenceProperty("bounds") ?? "").Split(',');
      if (at.Length > 1)
        e.setReferenceProperty("bounds", at[0] + "," + at[1] + "," + r.Width + "," + r.Height);
    }
  }
}
