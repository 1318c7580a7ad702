// Members of the platform's diagram API (Elrevia.Together.OpenAPI3.Diagram.*) that the layout
// engine's bridge (com.tormera.modules.impl.nlayout, Elrevia.Together.JDiagramLayout.LayoutConverter) reads and writes: a
// diagram element's reference id, a link shape's end points and bends, a node's link attach box.
namespace Elrevia.Together.OpenAPI3.Diagram.Element
{
  public partial interface IDiagramElement
  {
    int ReferenceId { get; }
  }

}

namespace Elrevia.Together.InternalAPI.Diagram
{
  public abstract partial class DiagramElement
  {
    public int ReferenceId { get { return reference.getUniqueName().getID(); } }
  }
}

namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  using System.Drawing;

  public partial interface ILinkShape
  {
    Point SourcePoint { get; set; }
    Point DestinationPoint { get; set; }
    void insertPointAt(Point p, int index);
  }

  public partial interface INodeShape
  {
    Rectangle LinkAttachBox { get; }
  }
}

namespace Elrevia.Together.InternalAPI.Diagram
{
  using System.Drawing;

  public partial class RootShape
  {
    public Rectangle LinkAttachBox { get { return DisplayBox; } }
  }
}
