// Stands in for the platform model parts the interaction diagrams (DiagramInteraction) call: the veto a property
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
    private bool m_reading;

    /// <summary>
    /// A diagram that is not open reads in what it holds (a default diagram, what its package
    /// holds) whenever its references are read, as an opened one shows it; an open one is kept so.
    /// </summary>
    public void initializeReferences(bool recursive)
    {
      if (m_reading || m_collection != this || Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.getDiagram(getUniqueName().getID()) != null)
        return;
      m_reading = true;
      try
      {
        ModelAccess.getInstance().showHeld(this);
      }
      finally
      {
        m_reading = false;
      }
    }

    public override Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration references()
    {
      initializeReferences(false);
      return base.references();
    }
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
    private static System.Collections.ArrayList s_making = new System.Collections.ArrayList();

    /// <summary>
    /// A link between two ends is made by its create performer where that performer decides how
    /// (it overrides Create): it may make the link between other ends, or none. A link that
    /// performer asks for while it makes one is made by the platform itself. The performer decides
    /// what of the template goes onto the link made (what it hands the platform's own link creation),
    /// and the template is told its name.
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
      UniqueNameDescriptor d;
      if (s_making.Contains(performer))
        d = Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer.MakeLink(this, metaclass, template, source, destination);
      else
      {
        s_making.Add(performer);
        try
        {
          d = performer.CreateLink(this, metaclass, template, source, destination);
        }
        finally
        {
          s_making.Remove(performer);
        }
      }
      child = d == null || d.getUin() == null ? null : ModelAccess.getInstance().findElement(d.getUin().Substring(d.getUin().LastIndexOf(':') + 1)) as Entity;
      if (child != null)
        template.setObjectPropertyValue("UNDescriptor", d);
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
      return MakeLink(parent, childMetaclass, template, source, destination);
    }

    internal static UniqueNameDescriptor MakeLink(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
    {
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
