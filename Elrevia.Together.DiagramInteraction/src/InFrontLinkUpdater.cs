/*
 * Link updater that places each link it handles in the diagram's root node instead of a nested
 * node, and marks every newly created link shape InFront.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.DiagramBasics.Update;

internal class InFrontLinkUpdater : LinkUpdater {
  protected override IDiagramNode resolveLinkContainer(IDiagramLink diagLink) {
    return ((IDiagramService)diagLink.Diagram).RootDiagramNode;
  }

  protected override void afterLinkShapeCreate(IElementLinkShape shape) {
    ((IShape)shape).InFront = true;
  }
}
