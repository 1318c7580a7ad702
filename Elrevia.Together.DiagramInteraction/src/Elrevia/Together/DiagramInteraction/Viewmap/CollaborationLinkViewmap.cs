/*
 * Creates the shape for a collaboration link. The shape joins the shapes of the link's source and
 * destination diagram elements.
 */
namespace Elrevia.Together.DiagramInteraction.Viewmap
{
    using Elrevia.Together.DiagramInteraction.Shapes;
    using Elrevia.Together.DiagramBasics.Viewmap;

    using IDiagramElement = Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement;
    using IDiagramLink = Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink;
    using IElementLinkShape = Elrevia.Together.OpenAPI3.Diagram.Shape.IElementLinkShape;

    /// 
    /// The viewmap class uses to create a CollaborationLinkShape.
    /// 
    public class CollaborationLinkViewmap : LinkViewmap
    {
        public CollaborationLinkViewmap()
            : base()
        {
            //Empty
        }

        protected override Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape createShape(IDiagramElement diagel)
        {
            IDiagramLink dLink = diagel as IDiagramLink;
            // The end shapes are read from the link's elements when this shape is created and
            // passed to the new shape's constructor.
            IElementLinkShape shape = new CollaborationLinkShape(dLink.Source.Shape, dLink.Destination.Shape);

            return shape;
        }
    }
}
