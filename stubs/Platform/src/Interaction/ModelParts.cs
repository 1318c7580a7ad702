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
