// Stands in for the platform's diagram service: diagrams built from the model by the registered
// updaters and viewmaps, a root container shape, selection, visibility filters, options, and a
// view that draws through IDiagramGraphics onto a bitmap.
namespace Elrevia.Together.OpenAPI3.Diagram
{
  using Elrevia.Together.InternalAPI.Diagram;

  public partial class DiagramManagerAccess
  {
    public static IDiagramManager Manager
    {
      get { return DiagramManager.Instance; }
    }
  }
}

namespace Elrevia.Together.InternalAPI.Diagram
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using Elrevia.Together.OpenAPI3.Diagram;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
  using ModelElement = Elrevia.Together.OpenAPI3.Model.Elements.Element;

  public partial class DiagramManager : IDiagramManager, IDiagramFacilities
  {
    private static DiagramManager instance = new DiagramManager();
    private Hashtable diagrams = new Hashtable();
    private Hashtable views = new Hashtable();
    private DiagramView activeView;

    public static DiagramManager Instance
    {
      get { return instance; }
    }

    public IDiagramFacilities Facilities
    {
      get { return this; }
    }

    public IDiagram ActiveDiagram
    {
      get { return activeView == null ? null : (IDiagram)activeView.DiagramService; }
    }

    public IDiagramView ActiveDiagramView
    {
      get { return activeView; }
    }

    public IDiagram createDiagram(ReferenceCollection reference)
    {
      DiagramService diagram = new DiagramService(reference);
      diagrams[reference.getUniqueName().getID()] = diagram;
      ModelAccess.getInstance().showHeld(reference);
      foreach (object performer in PerformerRegistry.FindAll(PerformerCategory.REF_COLLECTION, diagram.DiagramMetaclass))
        if (performer is IRefCollectionStep)
          ((IRefCollectionStep)performer).AfterOpen(reference);
      applyOptionSetters(diagram);
      IDiagramUpdater updater = getDiagramUpdater(diagram.DiagramMetaclass);
      if (updater != null)
        updater.updateTotal(diagram);
      layoutAll(diagram);
      return diagram;
    }

    /// <summary>
    /// A diagram whose kind and view type have a layout factory is laid out by it; the layout
    /// places the ends of the links itself meanwhile, and a node on the diagram itself without a
    /// place of its own keeps the place it gives it. On any other diagram the nodes the update
    /// added without a place are put apart.
    /// </summary>
    private static void layoutAll(DiagramService diagram)
    {
      IDiagramLayoutFactory factory = LayoutFactory(diagram);
      diagram.placeUnplaced(true);
      if (factory == null)
        return;
      ArrayList unplaced = new ArrayList();
      foreach (IDiagramNode node in diagram.RootDiagramNode.Nodes)
        if (node.getReferenceProperty("bounds") == null && node.Shape != null)
          unplaced.Add(node);
      diagram.connecting = true;
      try
      {
        // Each node on the diagram first lays out the nodes in it again, those its update put
        // where their bounds say (a bar that keeps none at its lifeline's left edge) too, so the
        // diagram's layout joins the links to the places they are drawn at.
        foreach (IDiagramNode node in diagram.RootDiagramNode.Nodes)
        {
          System.Reflection.MethodInfo layout = node.Shape == null ? null : node.Shape.GetType().GetMethod("layout", Type.EmptyTypes);
          if (layout != null)
            layout.Invoke(node.Shape, null);
        }
        factory.createDiagramLayout(diagram).layoutAll();
      }
      finally
      {
        diagram.connecting = false;
      }
      foreach (IDiagramNode node in unplaced)
      {
        Rectangle r = node.Shape.DisplayBox;
        node.setReferenceProperty("bounds", r.X + "," + r.Y + "," + r.Width + "," + r.Height);
      }
    }

    internal static IDiagramLayoutFactory LayoutFactory(DiagramService diagram)
    {
      return DiagramRegistry.Find(Elrevia.Together.OpenAPI3.ModuleManager.Basics.DiagramExtensionProvider.LayoutFactories,
        diagram.DiagramMetaclass, diagram.DiagramReference.getPropertyValue("ViewType")) as IDiagramLayoutFactory;
    }

    private void applyOptionSetters(DiagramService diagram)
    {
      foreach (object[] entry in DiagramRegistry.OptionSetters)
      {
        Elrevia.Together.OpenAPI3.Config.IConfigOption option = DiagramOptions.DefaultOption(entry[0] as string);
        if (option != null)
          ((IDiagramOptionSetter)entry[entry.Length - 1]).setOption(diagram, option);
      }
    }

    public IDiagram getDiagram(int id)
    {
      return diagrams[id] as IDiagram;
    }

    public IDiagramView getDiagramView(int id)
    {
      return views[id] as IDiagramView;
    }

    public IDiagramService[] getDiagrams(Entity scope)
    {
      ArrayList result = new ArrayList();
      foreach (DiagramService d in diagrams.Values)
        if (scope == null || isInside(d.DiagramReference, scope))
          result.Add(d);
      return (IDiagramService[])result.ToArray(typeof(IDiagramService));
    }

    /// <summary>
    /// Scope 0 is the active diagram; any other scope is every open diagram.
    /// </summary>
    public IDiagramService[] getDiagrams(int scope)
    {
      if (scope == 0)
        return ActiveDiagram == null ? new IDiagramService[0] : new IDiagramService[] { ActiveDiagram };
      return getDiagrams((Entity)null);
    }

    private static bool isInside(ModelElement e, ModelElement scope)
    {
      for (; e != null; e = e.getParent())
        if (e == scope)
          return true;
      return false;
    }

    public IDiagramView openDiagram(int id)
    {
      DiagramView view = views[id] as DiagramView;
      if (view == null)
      {
        IDiagram diagram = getDiagram(id);
        if (diagram == null)
        {
          ReferenceCollection rc = ModelAccess.getInstance().findElement(id) as ReferenceCollection;
          if (rc == null)
            return null;
          diagram = createDiagram(rc);
        }
        view = new DiagramView((DiagramService)diagram);
        views[id] = view;
      }
      activeView = view;
      return view;
    }

    public void closeAll()
    {
      diagrams.Clear();
      views.Clear();
      activeView = null;
    }

    public void rebuildDiagram(int id)
    {
      DiagramService old = diagrams[id] as DiagramService;
      if (old == null)
        return;
      DiagramService diagram = (DiagramService)createDiagram(old.DiagramReference);
      DiagramView view = views[id] as DiagramView;
      if (view != null)
        view.setDiagram(diagram);
    }

    public void showElementOnDiagram(ModelElement element)
    {
      Reference r = element as Reference;
      if (r == null)
        return;
      IDiagramView view = openDiagram(r.getReferenceCollection().getUniqueName().getID());
      IDiagramElement de = view.DiagramService.getDiagramElement(r.getUniqueName().getID());
      if (de != null)
        view.DiagramService.DiagramSelection.setSelection(de);
    }

    public void updateDiagramViewmaps(int id)
    {
      DiagramService diagram = diagrams[id] as DiagramService;
      if (diagram == null)
        return;
      foreach (IDiagramElement e in new ArrayList(diagram.AllElements))
      {
        INodeUpdater nu = getNodeUpdater(e.Metaclass, diagram);
        if (e is IDiagramNode && nu != null && e != diagram.RootDiagramNode)
          nu.updateViewmap(e);
      }
    }

    public IDiagramElement findElementById(int id)
    {
      foreach (DiagramService d in diagrams.Values)
      {
        IDiagramElement e = d.getDiagramElement(id);
        if (e != null)
          return e;
      }
      return null;
    }

    /// <summary>
    /// Brings every diagram up to date with the model changes made since the last update; a total
    /// update, which goes by the references the diagram holds, takes off those removed meanwhile first.
    /// </summary>
    public void update()
    {
      ModelDelta delta = ModelAccess.getInstance().getModelDelta();
      delta.compute(ModelAccess.getInstance());
      if (delta.IsEmpty)
        return;
      foreach (DiagramService d in new ArrayList(diagrams.Values))
      {
        if (d.DiagramReference.isDeleted())
          continue;
        if (d.viewType != d.DiagramReference.getPropertyValue("ViewType"))
        {
          rebuildDiagram(d.DiagramReference.getUniqueName().getID());
          continue;
        }
        if (delta.isTotalUpdateRequired())
        {
          IIdEnumerator removed = delta.getReferenceCollectionDelta(d.DiagramReference.getUniqueName().getID()).getDeletedElements();
          while (removed.MoveNext())
            if (d.getDiagramElement(removed.CurrentId) != null)
              d.removeDiagramElement(d.getDiagramElement(removed.CurrentId));
        }
        foreach (object performer in PerformerRegistry.FindAll(PerformerCategory.REF_COLLECTION, d.DiagramMetaclass))
          if (performer is IRefCollectionStep)
            ((IRefCollectionStep)performer).AfterChange(d.DiagramReference, delta.getReferenceCollectionDelta(d.DiagramReference.getUniqueName().getID()));
        IDiagramUpdater updater = getDiagramUpdater(d.DiagramMetaclass);
        if (updater != null)
          updater.updateByDelta(d);
        layoutAll(d);
      }
    }

    public IViewmap getViewmap(string metaclass, string diagramMetaclass, string language)
    {
      return DiagramRegistry.Find(DiagramRegistry.Viewmaps, metaclass, diagramMetaclass, language) as IViewmap;
    }

    public INodeUpdater getNodeUpdater(string metaclass, IDiagram diagram)
    {
      return DiagramRegistry.Find(DiagramRegistry.NodeUpdaters, metaclass, diagram == null ? null : diagram.DiagramMetaclass) as INodeUpdater;
    }

    public ILinkUpdater getLinkUpdater(string metaclass, IDiagram diagram)
    {
      return DiagramRegistry.Find(DiagramRegistry.LinkUpdaters, metaclass, diagram == null ? null : diagram.DiagramMetaclass) as ILinkUpdater;
    }

    public IDiagramUpdater getDiagramUpdater(string diagramMetaclass)
    {
      return DiagramRegistry.Find(DiagramRegistry.DiagramUpdaters, diagramMetaclass) as IDiagramUpdater;
    }

    public ITool getTool(string toolType, string elementMetaclass, string diagramMetaclass, string viewtype)
    {
      IToolFactory factory = DiagramRegistry.Find(DiagramRegistry.ToolFactories, toolType, elementMetaclass, diagramMetaclass) as IToolFactory;
      return factory == null ? null : factory.createTool();
    }

    public IInplaceEditor getInplaceEditor(string type)
    {
      return DiagramRegistry.Find(DiagramRegistry.InplaceEditors, type) as IInplaceEditor;
    }

    public ICollection getDecorators(string name, object[] context)
    {
      ArrayList result = new ArrayList();
      foreach (object[] entry in DiagramRegistry.Decorators)
        if (name == null || Equals(entry[0], name))
          result.Add(entry[entry.Length - 1]);
      return result;
    }

    public IElementSorter getElementSorter(string containerMetaclass, string childMetaclass)
    {
      return DiagramRegistry.Find(DiagramRegistry.Sorters, containerMetaclass, childMetaclass) as IElementSorter;
    }
  }

  public partial class DiagramOptions : IDiagramOptions
  {
    private Hashtable options = new Hashtable();

    public object getOption(string name)
    {
      return options[name];
    }

    public void setOption(string name, object value)
    {
      options[name] = value;
    }

    /// <summary>
    /// The option from the configuration's default level, when the configuration knows it.
    /// </summary>
    internal static Elrevia.Together.OpenAPI3.Config.IConfigOption DefaultOption(string name)
    {
      return DiagramConfig.GetDefault(name);
    }
  }

  public abstract partial class DiagramElement : IDiagramElement
  {
    protected DiagramService diagram;
    protected Reference reference;
    internal DiagramNode container;
    internal IElementShape shape;
    internal int movableStatus = -1;

    protected DiagramElement(DiagramService diagram, Reference reference)
    {
      this.diagram = diagram;
      this.reference = reference;
    }

    public IDiagram Diagram { get { return diagram; } }
    public IDiagramNode ContainerHolder { get { return container; } }
    public Reference ElementReference { get { return reference; } }
    public Entity ElementEntity { get { return reference.getEntity(); } }
    public int EntityId { get { return reference.getUniqueName().getID(); } }
    public string Metaclass { get { return reference.getUniqueName().getMetaclass(); } }
    public IElementShape Shape { get { return shape; } }

    public bool IsDeleted()
    {
      return reference.isDeleted() || ElementEntity == null || ElementEntity.isDeleted();
    }

    public string getEntityProperty(string name)
    {
      return ElementEntity.getPropertyValue(name);
    }

    public string getReferenceProperty(string name)
    {
      return reference.getPropertyValue(name);
    }

    public void setReferenceProperty(string name, string value)
    {
      reference.setPropertyValue(name, value);
    }

    public override string ToString()
    {
      return Metaclass + " " + getEntityProperty("$name");
    }
  }

  public partial class DiagramNode : DiagramElement, IDiagramNode
  {
    internal ArrayList children = new ArrayList();

    public DiagramNode(DiagramService diagram, Reference reference) : base(diagram, reference)
    {
    }

    public IElementNodeShape NodeShape { get { return shape as IElementNodeShape; } }

    public ICollection Elements { get { return new ArrayList(children); } }

    public ICollection Nodes
    {
      get
      {
        ArrayList result = new ArrayList();
        foreach (IDiagramElement e in children)
          if (e is IDiagramNode)
            result.Add(e);
        return result;
      }
    }

    public ICollection Links
    {
      get
      {
        ArrayList result = new ArrayList();
        foreach (IDiagramElement e in diagram.AllElements)
        {
          IDiagramLink l = e as IDiagramLink;
          if (l != null && (l.Source == this || l.Destination == this))
            result.Add(l);
        }
        return result;
      }
    }

    public bool canBeContainer()
    {
      return shape is IElementShapeContainer;
    }
  }

  public partial class DiagramLink : DiagramElement, IDiagramLink
  {
    private IDiagramElement source;
    private IDiagramElement destination;

    public DiagramLink(DiagramService diagram, Reference reference) : base(diagram, reference)
    {
    }

    public IDiagramElement Source { get { return source; } set { source = value; } }
    public IDiagramElement Destination { get { return destination; } set { destination = value; } }
    public IElementLinkShape LinkShape { get { return shape as IElementLinkShape; } }
  }

  public partial class DiagramSelection : IDiagramSelection
  {
    private DiagramService diagram;
    private ArrayList selected = new ArrayList();

    public DiagramSelection(DiagramService diagram)
    {
      this.diagram = diagram;
    }

    public int SelectedCount { get { return selected.Count; } }

    public IDiagramElement SelectedDiagramElement
    {
      get { return selected.Count > 0 ? (IDiagramElement)selected[selected.Count - 1] : null; }
    }

    public ICollection SelectedDiagramElements { get { return new ArrayList(selected); } }

    public void addSelection(IDiagramElement element)
    {
      if (element == null || selected.Contains(element))
        return;
      selected.Add(element);
      if (element.Shape != null)
        element.Shape.Selected = true;
    }

    public void addSelection(ICollection elements)
    {
      foreach (IDiagramElement e in elements)
        addSelection(e);
    }

    public void removeSelection(IDiagramElement element)
    {
      selected.Remove(element);
      if (element != null && element.Shape != null)
        element.Shape.Selected = false;
    }

    public void setSelection(IDiagramElement element)
    {
      clearSelection();
      addSelection(element);
    }

    public void clearSelection()
    {
      foreach (IDiagramElement e in new ArrayList(selected))
        removeSelection(e);
    }

    public bool isSelected(IDiagramElement element)
    {
      return selected.Contains(element);
    }

    public void selectAllNodes()
    {
      clearSelection();
      foreach (IDiagramElement e in diagram.AllElements)
        if (e is IDiagramNode && e != diagram.RootDiagramNode && e.Shape != null && e.Shape.Visible)
          addSelection(e);
    }
  }

  /// <summary>
  /// Hides elements whose metaclass (or "Category_Node" for every node) has an enabled filter
  /// that asks for it, and elements marked hidden by the user.
  /// </summary>
  public partial class DiagramVisibility : IDiagramVisibility
  {
    private DiagramService diagram;
    private Hashtable enabled = new Hashtable();
    private ArrayList hidden = new ArrayList();

    public DiagramVisibility(DiagramService diagram)
    {
      this.diagram = diagram;
    }

    public void enableFilter(string category, bool enable)
    {
      enabled[category] = enable;
    }

    public bool IsElementFiltered(IDiagramElement element)
    {
      foreach (object[] entry in DiagramRegistry.Filters)
      {
        string key = entry[0] as string;
        if (key != element.Metaclass && !(key == "Category_Node" && element is IDiagramNode))
          continue;
        IDiagramFilter filter = (IDiagramFilter)entry[entry.Length - 1];
        if (true.Equals(enabled[filter.Category]) && filter.isToHide(element))
          return true;
      }
      return false;
    }

    public void markHidddenElement(IDiagramElement element, bool visible)
    {
      if (visible)
        hidden.Remove(element);
      else if (!hidden.Contains(element))
        hidden.Add(element);
    }

    public void updateVisibility()
    {
      foreach (IDiagramElement e in diagram.AllElements)
        updateVisibility(e);
    }

    public void updateVisibility(IDiagramElement element)
    {
      if (element.Shape == null || element == diagram.RootDiagramNode)
        return;
      bool visible = !hidden.Contains(element) && !IsElementFiltered(element);
      IDiagramLink link = element as IDiagramLink;
      if (visible && link != null)
        visible = Shown(link.Source) && Shown(link.Destination);
      if (element.Shape.Visible != visible)
        element.Shape.Visible = visible;
    }

    /// <summary>Whether the element and every node it lies in are shown.</summary>
    private bool Shown(IDiagramElement node)
    {
      if (node == null)
        return false;
      for (; node != null && node != diagram.RootDiagramNode; node = node.ContainerHolder)
        if (node.Shape == null || !node.Shape.Visible)
          return false;
      return true;
    }

    public IDiagramElement[] hiddenElements()
    {
      return (IDiagramElement[])hidden.ToArray(typeof(IDiagramElement));
    }
  }

  public partial class LayoutUtility : ILayoutUtility
  {
    /// <summary>
    /// The link's points with the given one moved to the point; a lazy move joins a point that
    /// lies on the line between its neighbours.
    /// </summary>
    public Point[] calculateLink(IDiagramLink link, Point point, int pointIndex, bool lazy)
    {
      ILinkShape shape = link.LinkShape;
      ArrayList points = new ArrayList();
      for (int i = 0; i < shape.pointCount(); i++)
        points.Add(shape.getPointAt(i));
      if (pointIndex >= 0 && pointIndex < points.Count)
        points[pointIndex] = point;
      return (Point[])points.ToArray(typeof(Point));
    }
  }
}
