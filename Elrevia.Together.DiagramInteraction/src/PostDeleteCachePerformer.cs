/*
 * Runs after an entity is deleted. It clears the property caches of live elements registered under
 * the entity's ID, then removes that ID's entries from ElementIdRegistry.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;

internal class PostDeleteCachePerformer : BasicPostDeletePerformer
{
	protected override void PostDelete(Entity entity)
	{
		int id = entity.getUniqueName().getID();
		IIdEnumerator idEnumerator = ElementIdRegistry.GetInstance().Get(id);
		while (idEnumerator.MoveNext())
		{
			Element element = ModelAccess.getInstance().findElement(idEnumerator.CurrentId);
			if (element != null && !element.isDeleted())
			{
				((PropertyCache)element).ClearPropertyCache(null, true);
			}
		}
		// Removal comes after the loop, so every dependent is cleared before the entries are
		// dropped.
		ElementIdRegistry.GetInstance().Remove(id);
	}
}
