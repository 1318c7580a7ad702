/*
 * Creates a UseCaseShape and, on each update, copies the name, stereotype, explanation and
 * abstract flag onto it, then refreshes its compartments from the referenced model element.
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramUseCase.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramUseCase.Viewmap
{
    public class UseCaseViewmap: BaseViewmap
    {
        protected override IElementShape createShape (IDiagramElement diagel)
        {
            return new Elrevia.Together.DiagramUseCase.Shapes.UseCaseShape();
        }

        protected override void updateCustomProperties (IElementShape shape, IDiagramElement diagel)
        {
            shape.setPropertyValue("$name", diagel.getEntityProperty("$name"));

            string stereotype=diagel.getEntityProperty("@stereotype");
            // When there is no stereotype, the shape's "@stereotype" value is left as it was.
            if (stereotype != null)
            {
                shape.setPropertyValue("@stereotype", stereotype);
            }


            shape.setPropertyValue("$explanation",diagel.getEntityProperty("$explanation"));
            shape.setPropertyValue("$abstract",diagel.getEntityProperty("$abstract"));
            // Runs after the properties are copied and works from the model element the diagram
            // element refers to.
            updateCompartmentStates (shape, diagel.ElementReference);
        }
    }
}
