// Stands in for the parts of the platform's model (Elrevia.Together.OpenAPI3.Model.Elements) that
// diagrams use: references that show entities on diagrams, diagrams (reference collections),
// element creation through the CREATE performers, object properties, deletion, and the model
// delta that the diagram updaters read.
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Enums;
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

  public partial class Element
  {
    internal Hashtable m_objectProperties = new Hashtable();
    internal bool m_cut;

    public object getObjectPropertyValue(string name)
    {
      object value = m_objectProperties[name];
      return value != null ? value : m_properties[name];
    }

    public void setObjectPropertyValue(string name, object value)
    {
      if (value == null)
        m_objectProperties.Remove(name);
      else
        m_objectProperties[name] = value;
    }

    /// <summary>As the PROPERTY performer for the property rules, if any; an entity's name not as a sibling's.</summary>
    public bool canSetPropertyValue(string key, string value)
    {
      if (this is Entity && ((key == "$name" && ((Entity)this).NameTaken(value)) || (key == "Params" && ((Entity)this).NameTaken(getName(), value))))
        return false;
      IPropertyRules performer = Performer<IPropertyRules>(key);
      if (isDeleted() || performer == null || !PerformerRegistry.Enter(this, "?" + key))
        return !isDeleted();
      try
      {
        return performer.CanChange(this, key, value);
      }
      finally
      {
        PerformerRegistry.Leave();
      }
    }

    public bool IsCut()
    {
      return m_cut;
    }

    /// <summary>
    /// Removes the element from the model with everything that shows or links it, a project stays.
    /// The DELETE performers for its kind, its parent's kind and language come first: those that act
    /// before the deletion, then the first that deletes (its answer stands); the POST_DELETE
    /// performers after. An entity its DELETE performer deletes stays listed among its parent's
    /// children, marked deleted, until that performer returns.
    /// </summary>
    public virtual void delete()
    {
      Entity entity = this as Entity;
      if (isDeleted() || (entity != null && !ModelAccess.getInstance().canDelete(entity)))
        return;
      if (entity == null || !PerformerRegistry.Enter(this, "$delete"))
      {
        Entity parent = m_parent;
        int at = parent == null ? -1 : parent.m_children.IndexOf(this);
        ModelAccess.getInstance().deleteEntity(this);
        if (entity != null && at >= 0 && isDeleted())
          parent.m_children.Insert(at, this);
        return;
      }
      object[] keys = { getUniqueName_Metaclass(), m_parent == null ? null : m_parent.getUniqueName_Metaclass(), Language };
      try
      {
        IList performers = PerformerRegistry.FindAll(PerformerCategory.DELETE, keys);
        foreach (object performer in performers)
          if (performer is IPreDeleteStep)
            ((IPreDeleteStep)performer).BeforeDelete(entity);
        IDeleteStep deleter = null;
        foreach (object performer in performers)
          if (deleter == null)
            deleter = performer as IDeleteStep;
        if (deleter == null)
          ModelAccess.getInstance().deleteEntity(this);
        else if (!deleter.PerformDelete(entity) && !isDeleted())
          return;
      }
      finally
      {
        PerformerRegistry.Leave();
        if (isDeleted() && m_formerParent != null)
          m_formerParent.m_children.Remove(this);
      }
      foreach (object performer in PerformerRegistry.FindAll(PerformerCategory.POST_DELETE, keys))
        if (performer is IPostDeleteStep)
          ((IPostDeleteStep)performer).AfterDelete(entity);
    }
  }

  public partial class Entity
  {
    public IList getChildEntities()
    {
      return new ArrayList(m_children);
    }

    /// <summary>Whether the kind can be made here: never a type with the name another type here bears.</summary>
    public bool canCreateChildEntity(string metaclass, Entity template)
    {
      Entity holder = this is ReferenceCollection && getParent() != null ? Holder(metaclass) : this;
      if (holder != this)
        return holder != null && holder.canCreateChildEntity(metaclass, template);
      if (isDeleted() || metaclass == null || (Array.IndexOf(s_typeKinds, metaclass) >= 0 && Taken(this, null, metaclass, Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer.TemplateValue(template, "$name"), null)))
        return false;
      Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer performer = CreatePerformer(metaclass);
      return performer == null || performer.IsCreatable(this, metaclass, template);
    }

    /// <summary>
    /// A diagram whose metadata names the kind as its child, where the metadata of the element the
    /// diagram lies in does not, holds elements of that kind itself.
    /// </summary>
    internal bool HoldsOwn(string metaclass)
    {
      Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaData data = Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaDataRegistry.Get(getUniqueName().getMetaclass());
      Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaData parentData = Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaDataRegistry.Get(getParent().getUniqueName().getMetaclass());
      return data != null && data.m_children.Contains(metaclass) && (parentData == null || !parentData.m_children.Contains(metaclass));
    }

    /// <summary>
    /// Where a kind drawn on the diagram is made: the diagram where it holds the kind itself; else
    /// the element it lies in, where the diagram is a class or package diagram (which shows what
    /// its package holds) or the kind is a link; else nowhere.
    /// </summary>
    internal Entity Holder(string metaclass)
    {
      string kind = getUniqueName().getMetaclass();
      if (HoldsOwn(metaclass))
        return this;
      return kind == "Class Diagram" || kind == "Package Diagram" || Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaDataRegistry.IsLink(metaclass) ? getParent() : null;
    }

    private Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer CreatePerformer(string metaclass)
    {
      return PerformerRegistry.Find<Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer>(PerformerCategory.CREATE, metaclass, getUniqueName().getMetaclass(), null, null, Language);
    }

    /// <summary>
    /// A diagram holds the kinds that only its own metadata names as children (HoldsOwn); any other
    /// it passes on (Holder) is created in the element the diagram lies in and shown on the diagram (a
    /// reference the model gave, handed out once more). A link is made when the template names both ends ("Source",
    /// "Destination"); the template's properties and "ElementProperties" are copied onto the new
    /// element.
    /// </summary>
    public Entity createChildEntity(string metaclass, Entity template)
    {
      Entity holder = this is ReferenceCollection && getParent() != null ? Holder(metaclass) : this;
      if (holder != this)
      {
        Entity made = holder == null ? null : holder.createChildEntity(metaclass, template);
        Reference shown = made == null || made is Link ? null : ((ReferenceCollection)this).add(null, made, null);
        if (shown != null)
          shown.m_shownByModel = true;
        return made;
      }
      if (!canCreateChildEntity(metaclass, template))
        return null;
      Entity source = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Source"));
      Entity destination = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Destination"));
      Entity child;
      Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer performer = null;
      if (source != null && destination != null)
      {
        if (CreateLinkByPerformer(metaclass, template, source, destination, out child))
        {
          ModelAccess.getInstance().showOnDiagram(child);
          return child;
        }
        child = ModelAccess.getInstance().CreateLink(metaclass, source, destination);
        if (child.getParent() != this)
          AddChild(child);
      }
      else
      {
        performer = CreatePerformer(metaclass);
        child = performer != null ? performer.PerformCreate(this, metaclass, template)
                                  : ModelAccess.getInstance().CreateEntity(this, metaclass, ModelAccess.getInstance().newName(this, metaclass));
      }
      ModelAccess.getInstance().applyTemplate(template, child);
      if (performer == null)
        ModelAccess.getInstance().AfterCreate(this, child);
      ModelAccess.getInstance().showOnDiagram(child);
      return child;
    }

    /// <summary>Whether the entity holds nothing but the default diagram made with it (a package left empty).</summary>
    internal bool HoldsOnlyDefaultDiagram
    {
      get
      {
        foreach (Element child in m_children)
          if (!ReferenceCollection.IsDefault(child))
            return false;
        return true;
      }
    }

    public bool canCreateChildReferenceCollection(string metaclass, Entity template)
    {
      return !isDeleted() && metaclass != null;
    }

    public ReferenceCollection createChildReferenceCollection(string metaclass, Entity template)
    {
      if (!canCreateChildReferenceCollection(metaclass, template))
        return null;
      ReferenceCollection diagram = ModelAccess.getInstance().newDiagram(this, metaclass);
      ModelAccess.getInstance().applyTemplate(template, diagram);
      ModelAccess.getInstance().showOnDiagram(diagram);
      return diagram;
    }
  }

  public partial class Link
  {
    /// <summary>New ends for the link: the LINK performer for its kind and the new source's kind decides, where one is registered.</summary>
    public bool canSetParticipants(Entity source, Entity destination)
    {
      if (source == null || destination == null || source.isDeleted() || destination.isDeleted())
        return false;
      Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPerformer performer = PerformerRegistry.Find<Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPerformer>(
        PerformerCategory.LINK, getUniqueName().getMetaclass(), source.getUniqueName().getMetaclass());
      return performer == null || performer.CanSetParticipants(this, source, destination);
    }

    public void setParticipants(Entity source, Entity destination)
    {
      Source = source;
      Destination = destination;
      ModelAccess.getInstance().MarkChanged();
    }
  }

  internal class ModelSearchHelperAccess
  {
    internal static Entity EntityOf(object o)
    {
      Reference r = o as Reference;
      int id;
      if (o is string && int.TryParse((string)o, out id))
        return ModelAccess.getInstance().findElement(id) as Entity;
      return r != null ? r.getEntity() : o as Entity;
    }
  }

  /// <summary>
  /// Shows an entity on a diagram: an element of the model with an id of its own and the
  /// entity's metaclass; its own properties hold the layout (bounds, points, colours, hidden).
  /// </summary>
  public partial class Reference
  {
    internal Reference m_parentRef;
    internal ReferenceCollection m_collection;
    internal ArrayList m_childRefs = new ArrayList();
    internal bool m_deleted;
    internal bool m_shownByModel;

    public virtual Reference getParentReference() { return m_parentRef; }
    public virtual ReferenceCollection getReferenceCollection() { return m_collection; }
    public bool IsInitialized { get { return true; } }
    public override bool isDeleted() { return m_deleted || getEntity() == null || getEntity().isDeleted(); }

    public new void setPropertyValue(string key, string value)
    {
      if (value == null)
        m_properties.Remove(key);
      else
        m_properties[key] = value;
      ModelAccess.getInstance().MarkChanged();
    }

    public virtual Element Source
    {
      get { Entity source, destination; return Ends(out source, out destination) && source != null ? (Element)m_collection.findReference(source.getUniqueName().getID()) : null; }
    }

    public virtual Element Destination
    {
      get { Entity source, destination; return Ends(out source, out destination) && destination != null ? (Element)m_collection.findReference(destination.getUniqueName().getID()) : null; }
    }

    /// <summary>The entities a link's ends show as on this diagram, as the link's reference updater resolves them.</summary>
    private bool Ends(out Entity source, out Entity destination)
    {
      Link l = getEntity() as Link;
      source = l == null ? null : l.Source;
      destination = l == null ? null : l.Destination;
      if (source == null || destination == null)
        return l != null;
      Elrevia.Together.ModelBasics.BasicUpdaters.LinkReferenceUpdater updater = Elrevia.Together.InternalAPI.Diagram.DiagramRegistry.Find(
        Elrevia.Together.OpenAPI3.ModuleManager.Basics.ModelExtensionProvider.m_referenceUpdaters, l.getUniqueName().getMetaclass(),
        source.getUniqueName().getMetaclass(), destination.getUniqueName().getMetaclass(), m_collection.getUniqueName().getMetaclass())
        as Elrevia.Together.ModelBasics.BasicUpdaters.LinkReferenceUpdater;
      if (updater != null)
        updater.resolveParticipantReferenceEntities(l, m_collection, ref source, ref destination);
      return true;
    }

    public virtual ReferenceEnumeration references() { return new ReferenceList(m_childRefs); }

    public virtual Reference addReference(Entity entity, Reference template)
    {
      return m_collection.add(this, entity, template);
    }

    public override void delete()
    {
      m_collection.remove(this);
    }
  }

  /// <summary>
  /// A diagram: an entity in the model, and the root of the references it shows (as a
  /// reference it stands for itself).
  /// </summary>
  public partial class ReferenceCollection
  {
    internal ArrayList m_allRefs = new ArrayList();
    /// <summary>A default diagram made with its package that no diagram of the model file has been read into.</summary>
    internal bool m_unread;

    /// <summary>Whether the element is the default diagram made with its package (or project).</summary>
    internal static bool IsDefault(Element e) { return e is ReferenceCollection && e.hasProperty("$defaultDiagram"); }

    public override Reference getParentReference() { return null; }
    public override ReferenceCollection getReferenceCollection() { return this; }
    public override bool isDeleted() { return m_parent == null; }
    public override Element Source { get { return null; } }
    public override Element Destination { get { return null; } }

    public override Reference addReference(Entity entity, Reference template)
    {
      return add(null, entity, template);
    }

    public override void delete()
    {
      ModelAccess.getInstance().deleteEntity(this);
    }

    /// <summary>
    /// The reference that shows the entity with the given id on this diagram.
    /// </summary>
    public Reference findReference(int entityId)
    {
      foreach (Reference r in m_allRefs)
        if (r.getEntity().getUniqueName().getID() == entityId && !r.isDeleted())
          return r;
      return null;
    }

    public IList AllReferences
    {
      get { return new ArrayList(m_allRefs); }
    }

    /// <summary>
    /// The ids of the link references on this diagram that have the element (or its reference)
    /// at one of their ends.
    /// </summary>
    public IIdEnumerator getLinkReferencesByParticipant(int id)
    {
      ElementDelta ids = new ElementDelta();
      foreach (Reference r in m_allRefs)
      {
        if (!(r.getEntity() is Link) || r.isDeleted())
          continue;
        Link l = (Link)r.getEntity();
        Element source = r.Source, destination = r.Destination;
        if ((l.Source != null && l.Source.getUniqueName().getID() == id) || (l.Destination != null && l.Destination.getUniqueName().getID() == id)
            || (source != null && source.getUniqueName().getID() == id) || (destination != null && destination.getUniqueName().getID() == id))
          ids.newIds.Add(r.getUniqueName().getID());
      }
      return ids.getNewElements();
    }

    /// <summary>
    /// An entity shows at most once on a diagram; the reference the model gave an entity made
    /// inside the diagram is handed out once more. The CREATE_REFERENCE performer for the entity's
    /// kind, its container's kind, the diagram's kind and language decides and names the reference;
    /// the POST_CREATE_REFERENCE performers follow. Layout properties of the template (bounds,
    /// points) are copied onto the reference.
    /// </summary>
    internal Reference add(Reference parentRef, Entity entity, Reference template)
    {
      if (entity == null || isDeleted())
        return null;
      Reference r = findReference(entity.getUniqueName().getID());
      if (r != null && !r.m_shownByModel)
        return null;
      if (r == null)
      {
        Reference container = parentRef == null ? (Reference)this : parentRef;
        object[] keys = { entity.getUniqueName_Metaclass(), container.getEntity().getUniqueName_Metaclass(), getUniqueName_Metaclass(), entity.Language };
        IReferenceCreateStep performer = PerformerRegistry.Find<IReferenceCreateStep>(PerformerCategory.CREATE_REFERENCE, keys);
        if (performer != null && !performer.IsCreatable(entity, container, this, template))
          return null;
        UniqueNameDescriptor name = performer == null ? null : performer.PerformCreate(entity, container, this, template);
        r = ModelAccess.getInstance().newReference(entity, container, this, name == null ? null : name.Metaclass);
        container.m_childRefs.Add(r);
        m_allRefs.Add(r);
        foreach (object post in PerformerRegistry.FindAll(PerformerCategory.POST_CREATE_REFERENCE, keys))
          if (post is IPostReferenceCreateStep)
            ((IPostReferenceCreateStep)post).AfterCreate(container, r, this);
      }
      r.m_shownByModel = false;
      if (template != null)
        foreach (DictionaryEntry p in template.m_properties)
          if ((string)p.Key != "$name")
            r.m_properties[p.Key] = p.Value;
      ModelAccess.getInstance().MarkChanged();
      return r;
    }

    /// <summary>Takes the reference off the diagram, with the references it holds and the links drawn to or from it.</summary>
    internal void remove(Reference r)
    {
      foreach (Reference child in new ArrayList(r.m_childRefs))
        remove(child);
      foreach (Reference link in new ArrayList(m_allRefs))
        if (!link.m_deleted && link.getEntity() is Link && (link.Source == r || link.Destination == r))
          remove(link);
      r.m_deleted = true;
      ModelAccess.getInstance().unregister(r);
      m_allRefs.Remove(r);
      ModelAccess.getInstance().getModelDelta().referenceRemoved(this, r);
      r.m_parentRef.m_childRefs.Remove(r);
      ModelAccess.getInstance().MarkChanged();
    }

    internal void move(Reference r, Reference newParent)
    {
      r.m_parentRef.m_childRefs.Remove(r);
      r.m_parentRef = newParent == null ? this : newParent;
      r.m_parentRef.m_childRefs.Add(r);
      ModelAccess.getInstance().MarkChanged();
    }
  }

  public partial class ModelAccess
  {
    private ModelDelta m_delta = new ModelDelta();
    private Elrevia.Together.InternalAPI.Model.ModelClipboardImpl m_clipboard = new Elrevia.Together.InternalAPI.Model.ModelClipboardImpl();
    private ArrayList m_diagrams = new ArrayList();

    public object getModel() { return m_projects; }
    internal IDictionary ElementsById { get { return m_byId; } }
    public ModelDelta getModelDelta() { return m_delta; }
    public Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard.ICopyHelper getCopyHelper() { return m_clipboard; }
    public Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard.IModelClipboard getModelClipboard() { return m_clipboard; }

    public Elrevia.Together.OpenAPI3.Model.Utils.Batch.ModelTransactionHelper getTransactionHelper()
    {
      return new Elrevia.Together.OpenAPI3.Model.Utils.Batch.ModelTransactionHelper();
    }

    public Entity createEntityTemplate()
    {
      return new ReferenceCollection("Template", 0, null, null);
    }

    public ReferenceCollection createReferenceCollectionTemplate()
    {
      return new ReferenceCollection("Template", 0, null, null);
    }

    /// <summary>The diagrams in the model.</summary>
    public IList Diagrams
    {
      get
      {
        ArrayList result = new ArrayList();
        foreach (ReferenceCollection d in m_diagrams)
          if (!d.isDeleted())
            result.Add(d);
        return result;
      }
    }

    internal Reference newReference(Entity entity, Reference parentRef, ReferenceCollection collection, string metaclass = null)
    {
      Reference r = new Reference(metaclass ?? entity.getUniqueName().getMetaclass(), NewId(), null, entity);
      r.m_properties.Remove("$name");
      r.m_parentRef = parentRef;
      r.m_collection = collection;
      Register(r);
      return r;
    }

    internal void unregister(Element element)
    {
      m_byId.Remove(element.getUniqueName().getID());
    }

    /// <summary>
    /// A diagram read from the model file: the default diagram the model made with its package
    /// (or project) takes the first Package Diagram saved in it; any other diagram is made anew.
    /// </summary>
    internal ReferenceCollection createDiagram(Entity parent, string metaclass)
    {
      foreach (Element child in parent.m_children)
      {
        ReferenceCollection made = child as ReferenceCollection;
        if (made != null && made.m_unread && made.getUniqueName().getMetaclass() == metaclass)
        {
          made.m_unread = false;
          return made;
        }
      }
      return newDiagram(parent, metaclass);
    }

    /// <summary>
    /// The platform makes each package, and the project, with its default diagram: a Package
    /// Diagram marked "$defaultDiagram", the first of the diagrams it holds.
    /// </summary>
    internal void createDefaultDiagram(Entity package)
    {
      ReferenceCollection diagram = newDiagram(package, "Package Diagram");
      diagram.m_properties["$defaultDiagram"] = bool.TrueString;
      diagram.m_unread = true;
    }

    internal ReferenceCollection newDiagram(Entity parent, string metaclass)
    {
      ReferenceCollection diagram = new ReferenceCollection(metaclass, NewId(), newName(parent, metaclass), null);
      diagram.m_collection = diagram;
      diagram.m_properties["$file"] = diagram.getName() + ".txv";
      Register(diagram);
      parent.AddChild(diagram);
      m_diagrams.Add(diagram);
      MarkChanged();
      return diagram;
    }

    /// <summary>
    /// The metaclass without spaces followed by the first number that no element uses among the
    /// children of the parent and of the elements it lies in up to its package (or project), nor
    /// among the elements the diagram it lies in shows.
    /// </summary>
    internal string newName(Entity parent, string metaclass)
    {
      ArrayList used = new ArrayList();
      for (Entity e = parent; e != null; e = e.getParent())
      {
        foreach (Element child in e.m_children)
          used.Add(child.getName());
        if (e is ReferenceCollection)
          foreach (Reference r in ((ReferenceCollection)e).AllReferences)
            if (!r.isDeleted())
              used.Add(r.getEntity().getName());
        if (e.getUniqueName().getMetaclass() == "Package" || e.getUniqueName().getMetaclass() == "Project")
          break;
      }
      string stem = metaclass.Replace(" ", "");
      int n = 1;
      while (used.Contains(stem + n))
        n++;
      return stem + n;
    }

    /// <summary>An entity moved out of a package leaves the package's default diagram, where it showed at the top; one moved out of a diagram that held it leaves that diagram; one moved out of a node a diagram draws, or off the top of a diagram, or into another diagram, is drawn where the diagram shows its new parent (showPlaced).</summary>
    internal void leavePackage(Entity entity, Entity former)
    {
      Reference held = former is ReferenceCollection && former != entity.getParent() ? ((ReferenceCollection)former).findReference(entity.getUniqueName().getID()) : null;
      Hashtable kept = new Hashtable();
      if (held != null)
        keep(held, kept).delete();
      foreach (ReferenceCollection diagram in former == null || former == entity.getParent() ? new ArrayList() : Diagrams)
      {
        Reference r = diagram.findReference(entity.getUniqueName().getID());
        if (diagram != former && diagram != DiagramOf(entity) && (r == null || r.getParentReference() == diagram || r.getParentReference().getEntity() != former))
          continue;
        if (r != null)
          keep(r, kept).delete();
        showPlaced(diagram, entity, kept);
      }
      if (former != null && former != entity.getParent())
        foreach (Element sibling in new ArrayList(former.m_children))
        {
          Reference r = ReferenceCollection.IsDefault(sibling) ? ((ReferenceCollection)sibling).findReference(entity.getUniqueName().getID()) : null;
          if (r != null && r.getParentReference() == sibling)
            r.delete();
        }
    }

    /// <summary>Keeps the bounds of the references a reference holds, by their entities' ids.</summary>
    private static Reference keep(Reference r, Hashtable kept)
    {
      foreach (Reference held in r.m_childRefs)
        kept[held.getEntity().getUniqueName().getID()] = keep(held, kept).getPropertyValue("bounds");
      return r;
    }

    /// <summary>The diagram an entity lies in (that holds it, or the node it lies in); null for one of no diagram.</summary>
    private static ReferenceCollection DiagramOf(Entity entity)
    {
      Entity e = entity.getParent();
      while (e != null && !(e is ReferenceCollection))
        e = e.getParent();
      return (ReferenceCollection)e;
    }

    /// <summary>An entity moved or copied into a diagram, or a node it draws, is drawn where the diagram shows its parent, as on opening: placed apart when drawn (in a node, as one dropped at its top left), with the nodes it holds where they stood in it or likewise.</summary>
    private void showPlaced(ReferenceCollection diagram, Entity entity, Hashtable kept)
    {
      if (diagram == null)
        return;
      showHeld(diagram);
      Reference shown = diagram.findReference(entity.getUniqueName().getID());
      if (shown != null)
        place(shown, shown.getParentReference() == diagram ? shown.getPropertyValue("bounds") : "0,0,0,0", kept);
    }

    /// <summary>A copy made in a diagram, or in a node it draws, is drawn there (showPlaced), with the nodes it holds where the original's stand in the original.</summary>
    internal void showCopy(Entity original, Entity copy)
    {
      ReferenceCollection diagram = DiagramOf(original);
      Reference shown = diagram == null ? null : diagram.findReference(original.getUniqueName().getID());
      Hashtable kept = new Hashtable();
      if (shown != null)
        keep(shown, copy, kept);
      showPlaced(DiagramOf(copy), copy, kept);
    }

    /// <summary>Keeps the bounds of the nodes a reference holds by the ids of their copies, the like-named nodes the copy holds.</summary>
    private static void keep(Reference r, Entity copy, Hashtable kept)
    {
      foreach (Reference held in r.m_childRefs)
        foreach (Element child in copy.m_children)
          if (child is Entity && child.getName() == held.getEntity().getName())
          {
            kept[child.getUniqueName().getID()] = held.getPropertyValue("bounds");
            keep(held, (Entity)child, kept);
          }
    }

    /// <summary>A node reference given its bounds (a place at its container's top left and no size: sized and placed apart when drawn), and each node it holds the bounds it had in it or likewise.</summary>
    private static void place(Reference r, string bounds, Hashtable kept)
    {
      r.setPropertyValue("bounds", bounds);
      foreach (Reference held in r.m_childRefs)
        if (!(held.getEntity() is Link))
          place(held, (string)kept[held.getEntity().getUniqueName().getID()] ?? "0,0,0,0", kept);
    }

    /// <summary>
    /// An entity made inside an open diagram shows on it (see show); a type, package or diagram
    /// made in a package, on the package's default diagram when that is open (see showInPackage).
    /// </summary>
    internal void showOnDiagram(Entity child)
    {
      ReferenceCollection diagram = null;
      for (Entity e = child == null ? null : child.getParent(); e != null && diagram == null; e = e.getParent())
        diagram = e as ReferenceCollection;
      if (diagram != null && Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.getDiagram(diagram.getUniqueName().getID()) != null)
        show(diagram, child);
      if (diagram == null && child != null && child.getParent() != null)
        foreach (Element sibling in child.getParent().m_children)
          if (ReferenceCollection.IsDefault(sibling) && Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.getDiagram(sibling.getUniqueName().getID()) != null)
            showInPackage((ReferenceCollection)sibling, child);
    }

    /// <summary>
    /// On opening, a diagram shows what it holds: its entities (a package's default diagram, the
    /// types, packages and diagrams the package holds), then the links between them and the links
    /// of the entities it shows from elsewhere. A link's reference that the link's updater no longer
    /// lets the diagram show (its view switched) is removed first.
    /// </summary>
    internal void showHeld(ReferenceCollection diagram)
    {
      foreach (Reference r in diagram.AllReferences)
      {
        Link link = r.isDeleted() ? null : r.getEntity() as Link;
        if (link != null && updater(diagram, link) != null && updater(diagram, link).refuses(r))
          r.delete();
      }
      ArrayList links = new ArrayList();
      showHeld(diagram, diagram, links);
      if (ReferenceCollection.IsDefault(diagram) && diagram.getParent() != null)
        foreach (Element child in new ArrayList(diagram.getParent().m_children))
          showInPackage(diagram, child as Entity);
      foreach (Reference r in diagram.AllReferences)
        foreach (Element child in r.getEntity().m_children)
          if (child is Link && !links.Contains(child))
            links.Add(child);
      foreach (Link link in links)
        show(diagram, link);
    }

    private void showHeld(ReferenceCollection diagram, Entity parent, ArrayList links)
    {
      foreach (Element child in new ArrayList(parent.m_children))
      {
        if (child is Reference || !(child is Entity))
          continue;
        if (child is Link)
          links.Add(child);
        else
          show(diagram, (Entity)child);
        showHeld(diagram, (Entity)child, links);
      }
    }

    /// <summary>
    /// Shows an entity under the reference of its parent on the diagram; a link only where both
    /// its ends show.
    /// </summary>
    private void show(ReferenceCollection diagram, Entity child)
    {
      if (child is Reference || child.getParent() == null || shows(diagram, child))
        return;
      Reference parentRef = child.getParent() == diagram ? diagram : diagram.findReference(child.getParent().getUniqueName().getID());
      Link link = child as Link;
      if (parentRef == null || (link != null && (!shows(diagram, link.Source) || !shows(diagram, link.Destination) || !fits(diagram, link))))
        return;
      Reference r = diagram.add(parentRef == diagram ? null : parentRef, child, null);
      if (r != null)
        r.m_shownByModel = true;
    }

    private static readonly string[] s_packageContent = { "Package", "Class", "Interface", "Struct", "Enum", "Delegate", "Module" };

    /// <summary>Shows a type, package or diagram of a package on the package's default diagram, which it is not.</summary>
    private void showInPackage(ReferenceCollection diagram, Entity child)
    {
      if (child == null || child == diagram || shows(diagram, child) || (!(child is ReferenceCollection) && Array.IndexOf(s_packageContent, child.getUniqueName().getMetaclass()) < 0))
        return;
      Reference r = diagram.add(null, child, null);
      if (r != null)
        r.m_shownByModel = true;
    }

    /// <summary>Whether the reference updater registered for the link lets the diagram show it.</summary>
    private static bool fits(ReferenceCollection diagram, Link link)
    {
      Reference parentRef = null;
      return updater(diagram, link) == null || updater(diagram, link).isValidParticipantAndParentReferences(link, diagram,
        diagram.findReference(link.Source.getUniqueName().getID()), diagram.findReference(link.Destination.getUniqueName().getID()), ref parentRef);
    }

    /// <summary>The reference updater registered for the link on the diagram.</summary>
    private static Elrevia.Together.ModelBasics.BasicUpdaters.LinkReferenceUpdater updater(ReferenceCollection diagram, Link link)
    {
      return link.Source == null || link.Destination == null ? null : Elrevia.Together.InternalAPI.Diagram.DiagramRegistry.Find(
        Elrevia.Together.OpenAPI3.ModuleManager.Basics.ModelExtensionProvider.m_referenceUpdaters, link.getUniqueName().getMetaclass(),
        link.Source.getUniqueName().getMetaclass(), link.Destination.getUniqueName().getMetaclass(), diagram.getUniqueName().getMetaclass())
        as Elrevia.Together.ModelBasics.BasicUpdaters.LinkReferenceUpdater;
    }

    private static bool shows(ReferenceCollection diagram, Entity e)
    {
      return e != null && (e == diagram || diagram.findReference(e.getUniqueName().getID()) != null);
    }

    internal void applyTemplate(Entity template, Element target)
    {
      if (template == null || target == null)
        return;
      foreach (DictionaryEntry p in template.m_properties)
        if ((string)p.Key != "$name" || p.Value != null)
          target.setPropertyValue((string)p.Key, (string)p.Value);
      Hashtable table = template.getObjectPropertyValue("ElementProperties") as Hashtable;
      if (table != null)
        foreach (DictionaryEntry p in table)
          target.setPropertyValue((string)p.Key, p.Value == null ? null : p.Value.ToString());
    }

    internal object takeSnapshot()
    {
      ArrayList state = new ArrayList();
      state.Add(new Hashtable(m_byId));
      state.Add(new ArrayList(m_diagrams));
      ArrayList items = new ArrayList();
      foreach (Element e in m_byId.Values)
      {
        Entity entity = e as Entity;
        Link link = e as Link;
        items.Add(new object[] { e, new Hashtable(e.m_properties), e.m_parent,
                                 entity == null ? null : new ArrayList(entity.m_children),
                                 link == null ? null : link.Source, link == null ? null : link.Destination,
                                 copyObjectProperties(e.m_objectProperties) });
      }
      state.Add(items);
      ArrayList refs = new ArrayList();
      foreach (ReferenceCollection d in m_diagrams)
      {
        refs.Add(new object[] { d, new ArrayList(d.m_childRefs), new ArrayList(d.m_allRefs) });
        foreach (Reference r in d.m_allRefs)
          refs.Add(new object[] { r, new Hashtable(r.m_properties), r.m_parentRef, new ArrayList(r.m_childRefs), r.m_deleted,
                                  copyObjectProperties(r.m_objectProperties) });
      }
      state.Add(refs);
      return state;
    }

    internal void restoreSnapshot(object snapshot)
    {
      ArrayList state = (ArrayList)snapshot;
      Hashtable before = (Hashtable)state[0];
      foreach (DictionaryEntry e in new Hashtable(m_byId))
        if (!before.ContainsKey(e.Key))
        {
          ((Element)e.Value).m_parent = null;
          Reference r = e.Value as Reference;
          if (r != null)
            r.m_deleted = true;
        }
      m_byId.Clear();
      foreach (DictionaryEntry e in before)
        m_byId[e.Key] = e.Value;
      m_diagrams.Clear();
      m_diagrams.AddRange((ArrayList)state[1]);
      foreach (object[] item in (ArrayList)state[2])
      {
        Element e = (Element)item[0];
        e.m_properties.Clear();
        foreach (DictionaryEntry p in (Hashtable)item[1])
          e.m_properties[p.Key] = p.Value;
        e.m_objectProperties = copyObjectProperties((Hashtable)item[6]);
        e.m_parent = (Entity)item[2];
        if (item[3] != null)
        {
          ((Entity)e).m_children.Clear();
          ((Entity)e).m_children.AddRange((ArrayList)item[3]);
        }
        if (e is Link)
        {
          ((Link)e).Source = (Entity)item[4];
          ((Link)e).Destination = (Entity)item[5];
        }
      }
      foreach (object[] item in (ArrayList)state[3])
      {
        ReferenceCollection d = item[0] as ReferenceCollection;
        if (d != null)
        {
          d.m_childRefs.Clear();
          d.m_childRefs.AddRange((ArrayList)item[1]);
          d.m_allRefs.Clear();
          d.m_allRefs.AddRange((ArrayList)item[2]);
          continue;
        }
        Reference r = (Reference)item[0];
        r.m_properties.Clear();
        foreach (DictionaryEntry p in (Hashtable)item[1])
          r.m_properties[p.Key] = p.Value;
        r.m_parentRef = (Reference)item[2];
        r.m_childRefs.Clear();
        r.m_childRefs.AddRange((ArrayList)item[3]);
        r.m_deleted = (bool)item[4];
        r.m_objectProperties = copyObjectProperties((Hashtable)item[5]);
      }
      MarkChanged();
    }

    /// <summary>The object properties with each list or table in them copied, so that a later change in place leaves the copy as it was.</summary>
    private static Hashtable copyObjectProperties(Hashtable properties)
    {
      Hashtable copy = new Hashtable();
      foreach (DictionaryEntry p in properties)
        copy[p.Key] = p.Value != null && (p.Value.GetType() == typeof(ArrayList) || p.Value.GetType() == typeof(Hashtable)) ? ((ICloneable)p.Value).Clone() : p.Value;
      return copy;
    }

    internal bool canDelete(Entity entity)
    {
      return entity.getUniqueName().getMetaclass() != "Project";
    }

    /// <summary>
    /// Deletes an element, its children, the links to it and the references that show any of
    /// them.
    /// </summary>
    internal void deleteEntity(Element element)
    {
      Entity entity = element as Entity;
      if (entity != null)
      {
        foreach (Element child in new ArrayList(entity.m_children))
          deleteEntity(child);
        foreach (Element e in new ArrayList(m_byId.Values))
        {
          Link link = e as Link;
          if (link != null && !link.isDeleted() && (link.Source == entity || link.Destination == entity))
            deleteEntity(link);
        }
        foreach (ReferenceCollection d in m_diagrams)
        {
          Reference r = d.findReference(entity.getUniqueName().getID());
          if (r != null)
            r.delete();
        }
      }
      Delete(element);
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  public partial class UniqueName
  {
    /// <summary>
    /// The unique name as text: metaclass and id.
    /// </summary>
    public string getUin()
    {
      return getMetaclass() + ":" + getID();
    }
  }
}
