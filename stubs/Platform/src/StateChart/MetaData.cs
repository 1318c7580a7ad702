// Stands in for the platform's model metadata (Elrevia.Together.OpenAPI3.ModuleManager.Basics
// NodeMetaData, LinkMetaData, DiagramMetaData, ModelExtensionProvider.addMetaData) and the design
// model's create performer (Elrevia.Together.ModelBasics.DesignPerformers.DMCreateNodePerformer).
// Metadata that several modules register for one metaclass is merged: the children, the link
// targets and the self links of all of them are allowed.
namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

  public partial class MetaData
  {
    private readonly string m_metaclass;
    internal readonly ArrayList m_children = new ArrayList();
    internal readonly Hashtable m_outgoing = new Hashtable();
    internal readonly ArrayList m_selfLinks = new ArrayList();

    public MetaData(string metaclass) { m_metaclass = metaclass; }

    public string Metaclass { get { return m_metaclass; } }

    public void addChild(string metaclass)
    {
      if (!m_children.Contains(metaclass))
        m_children.Add(metaclass);
    }
  }

  public partial class NodeMetaData : MetaData
  {
    public NodeMetaData(string metaclass) : base(metaclass) { }


    public void addSelfLink(string linkMetaclass)
    {
      if (!m_selfLinks.Contains(linkMetaclass))
        m_selfLinks.Add(linkMetaclass);
    }
  }

  public partial class LinkMetaData : MetaData
  {
    public LinkMetaData(string metaclass) : base(metaclass) { }
  }

  public partial class DiagramMetaData : MetaData
  {
    public DiagramMetaData(string metaclass) : base(metaclass) { }
  }

  public partial class ModelExtensionProvider
  {
    /// <summary>
    /// Keeps the metadata; a link kind, and a kind that node metadata names as an outgoing link
    /// to notes only (a note link, which no link metadata declares), also gets a create performer,
    /// so that creating a link of that kind asks the rules of its source where no module's
    /// performer for it does.
    /// </summary>
    public void addMetaData(MetaData data)
    {
      ArrayList links = new ArrayList();
      if (data is LinkMetaData)
        links.Add(data.Metaclass);
      else if (data is NodeMetaData)
        foreach (DictionaryEntry link in data.m_outgoing)
          if (!MetaDataRegistry.IsLink((string)link.Key) && ((ArrayList)link.Value).Count == 1 && (string)((ArrayList)link.Value)[0] == "Note")
            links.Add(link.Key);
      MetaDataRegistry.Add(data);
      foreach (string link in links)
      {
        MetaDataRegistry.MarkLink(link);
        addPerformer(new object[] { PerformerCategory.CREATE, link, null, null, null, null, new Elrevia.Together.ModelBasics.DesignPerformers.MetaDataLinkCreatePerformer() });
      }
    }

    /// <summary>A performer for a kind and its parent's kind; a property performer for a property and the element's kind.</summary>
    public void addPerformer(PerformerCategory category, string metaclass, string parentMetaclass, object performer)
    {
      addPerformer(new object[] { category, metaclass, parentMetaclass, performer });
    }
  }

  /// <summary>The metadata of every loaded module, merged per metaclass, and the rules they give.</summary>
  public partial class MetaDataRegistry
  {
    private static readonly Hashtable s_data = new Hashtable();

    public static void Add(MetaData data)
    {
      lock (s_data)
      {
        MetaData merged = (MetaData)s_data[data.Metaclass];
        if (merged == null)
          s_data[data.Metaclass] = merged = new MetaData(data.Metaclass);
        foreach (string child in data.m_children)
          merged.addChild(child);
        foreach (DictionaryEntry e in data.m_outgoing)
        {
          ArrayList list = (ArrayList)merged.m_outgoing[e.Key];
          if (list == null)
            merged.m_outgoing[e.Key] = list = new ArrayList();
          foreach (string d in (ArrayList)e.Value)
            if (!list.Contains(d))
              list.Add(d);
        }
        foreach (string link in data.m_selfLinks)
          if (!merged.m_selfLinks.Contains(link))
            merged.m_selfLinks.Add(link);
      }
    }

    private static readonly Hashtable s_links = new Hashtable();

    /// <summary>The kind is a link whose ends the metadata of its source rules.</summary>
    public static void MarkLink(string metaclass) { lock (s_data) s_links[metaclass] = true; }

    public static MetaData Get(string metaclass) { lock (s_data) return (MetaData)s_data[metaclass]; }

    public static bool IsLink(string metaclass) { lock (s_data) return s_links.ContainsKey(metaclass); }

    /// <summary>
    /// A kind whose parent kind has metadata may be created only where that metadata lists it;
    /// a link kind with metadata only from a source whose metadata lists the destination's kind
    /// for it, or to the source itself where a self link is allowed.
    /// </summary>
    public static bool Allows(Entity parent, string metaclass, Entity template)
    {
      if (IsLink(metaclass))
      {
        Entity source = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Source"));
        Entity destination = template == null ? null : ModelSearchHelperAccess.EntityOf(template.getObjectPropertyValue("Destination"));
        if (source == null)
          return true;
        MetaData data = Get(source.getUniqueName().getMetaclass());
        if (data == null)
          return true;
        ArrayList targets = (ArrayList)data.m_outgoing[metaclass];
        if (destination == null)
          return targets != null || data.m_selfLinks.Contains(metaclass);
        if (destination == source)
          return data.m_selfLinks.Contains(metaclass);
        return targets != null && targets.Contains(destination.getUniqueName().getMetaclass());
      }
      MetaData parentData = parent == null ? null : Get(parent.getUniqueName().getMetaclass());
      return parentData == null || Get(metaclass) == null || parentData.m_children.Contains(metaclass);
    }
  }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

  /// <summary>
  /// The create rule of a link kind's metadata: where a module registers a create performer for the
  /// kind and the source's kind, that performer decides, else the metadata of the source.
  /// </summary>
  public partial class MetaDataLinkCreatePerformer : DMCreateLinkPerformer
  {
    protected override bool CanCreate(Entity parent, string childMetaclass, Entity template)
    {
      if (parent != null)
        foreach (object performer in Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.FindAll(
                   Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, childMetaclass, parent.getUniqueName().getMetaclass(), null, null, parent.Language))
          if (!(performer is MetaDataLinkCreatePerformer) && performer is Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer)
            return ((Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer)performer).IsCreatable(parent, childMetaclass, template);
      return base.CanCreate(parent, childMetaclass, template);
    }
  }

  /// <summary>Creates an element where the metadata allows it.</summary>
  public partial class DMCreateNodePerformer : Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer
  {
    public DMCreateNodePerformer() : base(null) { }

    protected override bool CanCreate(Entity parent, string childMetaclass, Entity template)
    {
      return CanCreate(parent) && MetaDataRegistry.Allows(parent, childMetaclass, template);
    }
  }
}
