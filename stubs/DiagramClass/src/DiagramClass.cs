// Stands in for the class-diagram module (Elrevia.Together.DiagramClass), which is not in the
// repository: the interface viewmap that language modules specialise, and the create performers
// they register for class diagrams.
namespace Elrevia.Together.DiagramClass.Viewmap
{
  using Elrevia.Together.DiagramBasics.Viewmap;

  /// <summary>Draws an interface as a named node with in-place editing.</summary>
  public class InterfaceViewmap : InplaceViewmap
  {
  }
}

namespace Elrevia.Together.DiagramClass.ModelPerformers
{
  /// <summary>Creates a Dependency Link where the metadata of its source allows it.</summary>
  public class DependencyLinkCreatePerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer
  {
  }

  /// <summary>Puts an element on a class diagram.</summary>
  public class DiagramClassReferenceCreatePerformer
  {
  }
}
