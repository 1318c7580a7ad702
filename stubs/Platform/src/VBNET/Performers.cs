// Stands in for the platform's performer library (Elrevia.Together.ModelPerformers.*): the create,
// child-list, copy/cut and paste performers of source-code elements that the language modules (LanguageSupport.VBNET)
// extend and register, and the shortcut helper of the design model.
namespace Elrevia.Together.ModelPerformers.Create
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class SciCreateNodePerformer
  {
    public SciCreateNodePerformer() : this(null) { }

    /// <summary>The source element kind of what this performer creates.</summary>
    protected virtual int GetElementKind()
    {
      return 0;
    }

    /// <summary>The source element the template carries ("SciElement"), if any.</summary>
    protected Elrevia.SCI.SciElement getAttachedSciElement(Entity template)
    {
      return template == null ? null : template.getObjectPropertyValue("SciElement") as Elrevia.SCI.SciElement;
    }

    protected Elrevia.Together.OpenAPI3.SCI.SciHelper SciHelper
    {
      get { return Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper; }
    }
  }

  public partial class CreateAttributePerformer : SciCreateNodePerformer { public CreateAttributePerformer() : base("Attribute") { } }
  public partial class CreateOperationPerformer : SciCreateNodePerformer { public CreateOperationPerformer() : base("Operation") { } }
  public partial class CreatePropertyPerformer : SciCreateNodePerformer { public CreatePropertyPerformer() : base("Property") { } }
  public partial class CreateIndexerPerformer : SciCreateNodePerformer { public CreateIndexerPerformer() : base("Indexer") { } }
  public partial class CreateEventPerformer : SciCreateNodePerformer { public CreateEventPerformer() : base("Event") { } }
  public partial class CreateConstructorPerformer : SciCreateNodePerformer { public CreateConstructorPerformer() : base("Constructor") { } }
  public partial class CreateAssociationLinkPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer { }
}

namespace Elrevia.Together.ModelPerformers.Children
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class ChildEntitiesPerformer
  {
    /// <summary>Whether a child of that source element kind is listed.</summary>
    protected virtual bool IsValidSciKind(int kind)
    {
      return true;
    }

    /// <summary>The children whose kind (by metaclass) the performer accepts; others than types stay, but the default diagram, which the node itself opens.</summary>
    protected IList ValidChildren(Entity parent)
    {
      string[] kinds = { "Class", "Struct", "Interface", "Enum", "Delegate" };
      ArrayList list = new ArrayList();
      foreach (Element child in parent.m_children)
      {
        if (ReferenceCollection.IsDefault(child))
          continue;
        string metaclass = child.getUniqueName().getMetaclass();
        int i = System.Array.IndexOf(kinds, metaclass);
        int kind = metaclass == "Module" ? Elrevia.SCI.SciElementKind.SOURCE_MODULE : i >= 0 ? Elrevia.SCI.SciElementKind.CLASS + i : 0;
        if (kind != 0 && !IsValidSciKind(kind))
          continue;
        list.Add(child);
      }
      return list;
    }
  }

  public partial class ProjectChildNodesPerformer
  {
    public override IList GetChildren(Entity parent) { return ValidChildren(parent); }
  }

  public partial class NamespaceChildEntitiesPerformer
  {
    public override IList GetChildren(Entity parent) { return ValidChildren(parent); }
  }

  public partial class ClassChildNodesPerformer : ChildEntitiesPerformer { }

  /// <summary>Lists a class's link children: design dependencies and association links.</summary>
  public partial class ClassChildLinksPerformer : ChildEntitiesPerformer
  {
    public override IList GetChildren(Entity parent)
    {
      return new ArrayList(GetChildLinks(parent, false));
    }

    protected virtual ICollection GetChildLinks(Entity parent, bool onlyNew)
    {
      Elrevia.Together.InternalAPI.Util.Hashset links = new Elrevia.Together.InternalAPI.Util.Hashset();
      LinksFan fan = new LinksFan();
      DetectDesignDependencies(parent, links, fan, onlyNew);
      FindAssociationLinks(parent, SciHelper.FindSciElement(parent) as Elrevia.SCI.SciClass, links, fan, onlyNew);
      return links;
    }

    protected Elrevia.Together.OpenAPI3.SCI.SciHelper SciHelper
    {
      get { return Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper; }
    }

    protected void DetectDesignDependencies(Entity parent, Elrevia.Together.InternalAPI.Util.Hashset links, LinksFan fan, bool onlyNew)
    {
      AddLinks(parent, "Dependency Link", links, fan, onlyNew);
    }

    protected void FindAssociationLinks(Entity parent, Elrevia.SCI.SciClass sciClass, Elrevia.Together.InternalAPI.Util.Hashset links, LinksFan fan, bool onlyNew)
    {
      AddLinks(parent, "Association Link", links, fan, onlyNew);
    }

    private static void AddLinks(Entity parent, string metaclass, Elrevia.Together.InternalAPI.Util.Hashset links, LinksFan fan, bool onlyNew)
    {
      foreach (Element child in parent.m_children)
        if (child.getUniqueName().getMetaclass() == metaclass && !(onlyNew && fan.Contains(child)) && !links.Contains(child))
        {
          links.Add(child);
          fan.Add(child);
        }
    }
  }

  /// <summary>The links already listed for one class.</summary>
  public partial class LinksFan
  {
    private readonly ArrayList m_links = new ArrayList();

    public bool Contains(Element link) { return m_links.Contains(link); }

    public void Add(Element link) { m_links.Add(link); }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard
{
  /// <summary>The clipboard content a paste copies from.</summary>
  public partial interface IClipboardBuffer
  {
  }
}

namespace Elrevia.Together.ModelPerformers.CopyPaste
{
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

  public partial class SciPasteNodePerformer
  {
    /// <summary>Whether anything may be pasted into the container: a live element into a live container, one of the sources where their container may hold its copy (Copies).</summary>
    protected virtual bool CanPaste(Element element, Entity container, Entity template)
    {
      return element != null && container != null && !container.isDeleted() && Copies(element, container);
    }

    protected virtual bool CanCopy(Element element, Entity container, IClipboardBuffer buffer, Entity template)
    {
      return CanPaste(element, container, template);
    }

    /// <summary>Runs after the element was moved into the container; target is where it was dropped.</summary>
    protected virtual void PostMoveElement(Element element, Entity entity, Entity container, Entity target, Entity template)
    {
    }
  }

  public partial class SciPasteNamespacePerformer : SciPasteNodePerformer { }

  /// <summary>Decides whether an element may be copied or cut to the clipboard.</summary>
  public partial class SciCopyCutPerformer
  {
    protected virtual bool CanCopy(Element element)
    {
      return element != null && !element.isDeleted();
    }

    protected virtual bool CanCut(Element element)
    {
      return CanCopy(element) && element.getParent() != null;
    }
  }
}

namespace Elrevia.Together.ModelPerformers.Link
{
  public partial class AssociationLinkPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPerformer { }
}

namespace Elrevia.Together.ModelPerformers.Delete
{
  /// <summary>Deletes a source element's model node.</summary>
  public partial class SciDeletePerformer
  {
  }
}

namespace Elrevia.Together.ModelPerformers.Properties
{
  public partial class AssociationLinkPropertyPerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMLinkPropertyPerformer { }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class DMPerformerUtil
  {
    /// <summary>Shows the entity on the diagram; null when it cannot be shown there.</summary>
    public static Reference AddShortcut(ReferenceCollection diagram, Entity entity)
    {
      return diagram.addReference(entity, null);
    }
  }
}

namespace Elrevia.Together.DesignModel.DSModel
{
  public partial interface IDSElement
  {
    bool IsShortcut { get; set; }
  }
}
