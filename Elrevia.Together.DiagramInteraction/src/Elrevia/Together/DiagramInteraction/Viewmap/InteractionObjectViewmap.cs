/*
 * Creates and fills the shape for an interaction object. The view type of the diagram that holds
 * the element picks the shape class: SequenceObjectShape for "Sequence" and ObjectShape for
 * anything else. updateCustomProperties repeats the same view-type test before it casts to
 * SequenceObjectShape, so the two methods have to stay in step. Entity properties such as the
 * name, stereotype, state and persistence are then copied onto the shape.
 */
namespace Elrevia.Together.DiagramInteraction.Viewmap
{
    using System.Text;
    using Elrevia.Together.DiagramInteraction.Shapes;
    using Elrevia.Together.DiagramBasics.Viewmap;
    using Elrevia.Together.DiagramBasics.Shapes.Uml;

    using IDiagramElement = Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement;
    using ReferenceCollection = Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection;

    /// 
    /// The viewmap class uses to create a SequenceObjectShape.
    /// 
    public class InteractionObjectViewmap : BaseViewmap
    {
        public InteractionObjectViewmap()
            : base()
        {
            // Empty
        }

        protected override Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape createShape(IDiagramElement diagel)
        {
            Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape = null;
            // The view type comes from the element's reference collection, so every object on the
            // same diagram gets the same shape class. A null view type also gives an ObjectShape.
            string viewType = this.getViewType(diagel);
            if (viewType != null && viewType.Equals("Sequence"))
            {
                shape = new SequenceObjectShape();
            }
            else
            {
                shape = new ObjectShape();
            }
            return shape;
        }

        protected override void updateCustomProperties(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape,
							 IDiagramElement diagel)
        {
            // Required property for base shape...
            shape.setPropertyValue("$name", this.getFormattedInstanceName(diagel));
            string viewType = this.getViewType(diagel);
            // This test matches the one in createShape, so the cast is made only for shapes that
            // createShape built for sequence diagrams.
            if (viewType != null && viewType.Equals("Sequence"))
            {
                string metaVal = diagel.getEntityProperty("Constructed");
                // Only the exact string bool.TrueString counts, since the comparison is
                // case-sensitive. A null value, "true" or any other text gives false.
                bool isConstructed = (metaVal != null && metaVal.Equals(bool.TrueString));
                ((SequenceObjectShape)shape).Constructed = isConstructed;
                metaVal = diagel.getEntityProperty("Destructed");
                bool isDestructed = (metaVal != null && metaVal.Equals(bool.TrueString));
                ((SequenceObjectShape)shape).Destructed = isDestructed;
            }

            string stereotype = diagel.getEntityProperty("@stereotype");
            // The stereotype is copied only when it is present. The four properties below are
            // copied even when their value is null.
            if (stereotype != null)
            {
                shape.setPropertyValue("@stereotype", stereotype);
            }
            string state = diagel.getEntityProperty("$state");
            shape.setPropertyValue("$state", state);
            string persistence = diagel.getEntityProperty("$persistence");
            shape.setPropertyValue("$persistence", persistence);
            string multInstance = diagel.getEntityProperty("$multiple_instance");
            shape.setPropertyValue("$multiple_instance", multInstance);
            string active = diagel.getEntityProperty("$active");
            shape.setPropertyValue("$active", active);
        }

        private string getViewType(IDiagramElement diagel)
        {
            ReferenceCollection coll = diagel.ElementReference.getReferenceCollection();
            return coll.getPropertyValue("ViewType");
        }

        private string getFormattedInstanceName(IDiagramElement diagel)
        {
            StringBuilder buf = new StringBuilder();
            string insName = diagel.getEntityProperty("$name");
            string classifier = diagel.getEntityProperty("Instantiates");
            // Appending a null name adds nothing, so a missing name with no classifier gives an
            // empty string.
            buf.Append(insName);
            // A classifier that is empty or only whitespace is left out. Otherwise it is appended
            // untrimmed, so "order" with "Order" gives "order:Order".
            if (classifier != null && classifier.Trim().Length != 0)
            {
                buf.Append(":");
                buf.Append(classifier);
            }
            return buf.ToString();
        }
    }
}
