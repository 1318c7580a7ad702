/*
 * Creates a SystemBoundaryShape and, on each update, copies the element's name and stereotype onto
 * it.
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramUseCase.Viewmap
{
    public class SystemBoundaryViewmap: BaseViewmap
    {
        protected override IElementShape createShape (IDiagramElement diagel)
        {
            return new Elrevia.Together.DiagramUseCase.Shapes.SystemBoundaryShape ();
        }

        protected override void updateCustomProperties (IElementShape shape, IDiagramElement diagel)
        {
            shape.setPropertyValue("$name", diagel.getEntityProperty("$name"));
            // Copied even when it is null, unlike in UseCaseViewmap, which sets the stereotype
            // only when one exists.
            shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
        }
    }
}
