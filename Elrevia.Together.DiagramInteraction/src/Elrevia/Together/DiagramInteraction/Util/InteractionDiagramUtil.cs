/*
 * Finds the shape drawn on a diagram for a model entity by going from entity to diagram reference,
 * then to diagram element, then to that element's shape. A null at any step is returned as null,
 * so callers must handle a null shape.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Util
{
	public class InteractionDiagramUtil
	{
		public static IElementShape FindShapeForEntity(IDiagramService diagram, Entity entity)
		{
			if(entity == null)
			{
				return null;
			}

			Reference reference = diagram.DiagramReference.FindReferenceForOrigin(entity);

			return FindShapeForReference(diagram, reference);
		}

		public static IElementShape FindShapeForReference(IDiagramService diagram, Reference reference)
		{
			if(reference == null)
			{
				return null;
			}

			// The element is looked up by the ID of the reference's unique name, not by the
			// reference object itself.
			IDiagramElement diagramElement = diagram.getDiagramElement(reference.getUniqueName().getID());

			if(diagramElement == null)
			{
				return null;
			}

			return diagramElement.Shape;
		}
	}
}
