/*
 * Leaves the check on creating object references entirely to the base performer and returns its
 * answer as is.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class ObjectReferenceCreatePerformer : ReferenceCreatePerformer
	{
		protected override bool CanCreate(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template)
		{
			bool result = base.CanCreate(origin, container, refCollection, template);
			return result;
		}
	}
}
