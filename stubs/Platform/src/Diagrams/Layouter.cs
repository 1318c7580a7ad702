// Stands in for the platform's link to its layout engine: the start installs the engine that places
// a diagram's nodes and routes its links.
namespace Elrevia.Together.InternalAPI.Diagram
{
  using Elrevia.Together.OpenAPI3.Diagram;

  /// <summary>Places the nodes and routes the links of one open diagram, writing to their shapes.</summary>
  public interface IDiagramLayouter
  {
    void layout(IDiagram diagram);

    /// <summary>Routes the given links of the diagram (all of them for null).</summary>
    void routeLinks(IDiagram diagram, System.Collections.ICollection links);
  }

  public partial class DiagramService
  {
    /// <summary>The layout engine; without one, layout places the nodes in rows.</summary>
    public static IDiagramLayouter Layouter;
  }
}
