// Stands in for the platform model parts the interaction diagrams (019) call: the veto a property
// change may meet, the (re)loading of a diagram's references, and the template of a new link.
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  /// <summary>Raised when a model change is refused.</summary>
  public partial class VetoException : System.Exception
  {
    public VetoException() { }

    public VetoException(string message) : base(message) { }
  }

  public partial class ReferenceCollection
  {
    /// <summary>The references of this model are held live, so there is nothing to read in again.</summary>
    public void initializeReferences(bool recursive) { }
  }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class DMCreateLinkPerformer
  {
    /// <summary>The template of a link between two ends, as createChildEntity reads it.</summary>
    protected Entity CreateLinkTemplate(Entity source, Entity destination)
    {
      Entity template = ModelAccess.getInstance().createEntityTemplate();
      template.setObjectPropertyValue("Source", source);
      template.setObjectPropertyValue("Destination", destination);
      return template;
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  using Elrevia.Together.ModelPerformers.Create;

  public partial class Entity
  {
    /// <summary>
    /// A link between two ends is made by its create performer where that performer decides how
    /// (it overrides Create): it may make the link between other ends, or none. The template's
    /// properties go onto the link made, and the template is told its name.
    /// </summary>
    internal bool CreateLinkByPerformer(string metaclass, Entity template, Entity source, Entity destination, out Entity child)
    {
      child = null;
      SciCreateNodePerformer performer = null;
      foreach (object p in Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.FindAll(
        Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, metaclass, getUniqueName().getMetaclass(), null, null, Language))
        if (performer == null && p is Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer && ((SciCreateNodePerformer)p).DecidesLinks)
          performer = (SciCreateNodePerformer)p;
      if (performer == null)
        return false;
      UniqueNameDescriptor d = performer.CreateLink(this, metaclass, template, source, destination);
      child = d == null || d.getUin() == null ? null : ModelAccess.getInstance().findElement(d.getUin().Substring(d.getUin().LastIndexOf(':') + 1)) as Entity;
      if (child != null)
      {
        ModelAccess.getInstance().applyTemplate(template, child);
        template.setObjectPropertyValue("UNDescriptor", d);
      }
      return true;
    }
  }

}

namespace Elrevia.Together.ModelPerformers.Create
{
  using System.Reflection;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class SciCreateNodePerformer
  {
    /// <summary>Whether the performer's own Create decides the links it is asked for.</summary>
    internal bool DecidesLinks
    {
      get
      {
        MethodInfo create = GetType().GetMethod("Create", BindingFlags.Instance | BindingFlags.NonPublic, null,
          new System.Type[] { typeof(Entity), typeof(string), typeof(Entity), typeof(Entity), typeof(Entity) }, null);
        return create != null && create.DeclaringType != typeof(SciCreateNodePerformer)
          && create.DeclaringType != typeof(Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer);
      }
    }

    internal UniqueNameDescriptor CreateLink(Entity parent, string metaclass, Entity template, Entity source, Entity destination)
    {
      return Create(parent, metaclass, template, source, destination);
    }
  }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class DMCreateLinkPerformer
  {
    /// <summary>Makes the link between the ends under the parent, with the template's properties; the template is told its name.</summary>
    protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
    {
      if (source == null || destination == null)
        return base.Create(parent, childMetaclass, template, source, destination);
      Link link = ModelAccess.getInstance().CreateLink(childMetaclass, source, destination);
      if (link.getParent() != parent)
        parent.AddChild(link);
      UniqueNameDescriptor d = new UniqueNameDescriptor(link.getUniqueName());
      if (template != null)
      {
        ModelAccess.getInstance().applyTemplate(template, link);
        template.setObjectPropertyValue("UNDescriptor", d);
      }
      return d;
    }
  }
}
