/*
 * Deleting an object first deletes each of its live "Activation" children. The base performer then
 * deletes the object itself, and its result is returned unchanged.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class ObjectDeletePerformer : DMDeletePerformer
	{
		protected override bool Delete(Entity objectus)
		{
			EntityEnumeration entityEnumeration = objectus.childEntities();
			while (entityEnumeration.hasMoreElements())
			{
				Entity entity = entityEnumeration.next();
				if ("Activation" == entity.getUniqueName().getMetaclass() && !entity.isDeleted())
				{
					entity.delete();
				}
			}
			return base.Delete(objectus);
		}
	}
}
