/*
 * Builds the Swimlane shape: stereotype and name labels above a content area with XY layout, 150
 * by 200 to start, registered as the container that receives the lane's child elements.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;

namespace Elrevia.Together.DiagramActivity.Shapes
{
  public class SwimLaneShape : NamedStereoTopShape
  {
    public SwimLaneShape() : base()
    {
      InitialContentSize = new Size(150,200);
      add(this.StereotypeShape);
      add(this.NameLabelShape);
      this.ContentShape = new ContainerNodeShape();
      // XY layout keeps children where they are placed, rather than stacking them.
      this.ContentShape.LayoutManager = new XYLayout();
      this.add(this.ContentShape);
      // Registered without a metaclass name, unlike ActivityShape's compartments, so this content
      // area takes the lane's children with no split by kind.
      this.registerElementContainer(this.ContentShape);
    }//c'stor
  }
}
