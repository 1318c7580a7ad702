/*
 * Creates an ActivationShape for each activation element and sets two display flags from the
 * model. Branched is true when the activation entity has an Anchor_Activation value.
 * InvisiblePredecessor is set whenever the shape is updated, so it never keeps a value from an
 * earlier update.
 */
namespace Elrevia.Together.DiagramInteraction.Viewmap
{
    using Elrevia.Together.DiagramInteraction.Shapes;
    using Elrevia.Together.DiagramInteraction.Util;
    using Elrevia.Together.DiagramBasics.Viewmap;

    using IDiagramElement = Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement;
    using Reference = Elrevia.Together.OpenAPI3.Model.Elements.Reference;

    /// 
    /// The viewmap class uses to create an ActivationShape.
    /// 
    public class ActivationViewmap : BaseViewmap
    {
        public ActivationViewmap() : base()
        {
            // Empty
        }

        protected override Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape createShape(IDiagramElement diagel)
        {
            return new ActivationShape();
        }

        protected override void updateCustomProperties(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape, IDiagramElement diagel)
        {
            // Only whether a value is present matters; the anchor object itself is not read.
            object metaVal = diagel.ElementEntity.getObjectPropertyValue("Anchor_Activation");
            ((ActivationShape)shape).Branched = metaVal != null;

            Reference reference = diagel.ElementReference;
            Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = reference.getEntity();
            // The entity's predecessor is checked separately from the reference's. Example: if the
            // model entity has a predecessor but its reference on this diagram has none, the flag
            // is "True". If both have one or neither does, it is "False".
            if (InteractionModelUtil.HasPredecessor(entity) && !InteractionModelUtil.HasPredecessor(reference))
            {
                shape.setPropertyValue("InvisiblePredecessor", bool.TrueString);
            }
            else
            {
                shape.setPropertyValue("InvisiblePredecessor", bool.FalseString);
            }
        }
    }
}
