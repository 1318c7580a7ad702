/*
 * Runs after a dependency link is deleted. It clears the property caches of live elements
 * registered under the link's destination and removes the destination-to-source pair from
 * ElementIdRegistry. It then deletes the design-storage element found by the link's uid and
 * refreshes messages on the link's former parent.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PostDeleteDependencyPerformer : BasicPostDeletePerformer
	{
		protected override void PostDelete(Entity entity)
		{
			int num = -1;
			int num2 = -1;
			// The out arguments are swapped on purpose: num2 receives the source and num the
			// destination. This matches the registry key used by Put(destination, source).
			MethodSignatureRegex.GetLinkEndpointIds(entity, ref num2, ref num);
			IIdEnumerator idEnumerator = ElementIdRegistry.GetInstance().Get(num);
			while (idEnumerator.MoveNext())
			{
				Element element = ModelAccess.getInstance().findElement(idEnumerator.CurrentId);
				if (element != null && !element.isDeleted())
				{
					((PropertyCache)element).ClearPropertyCache(null, true);
				}
			}
			ElementIdRegistry.GetInstance().Remove(num, num2);
			Elrevia.Together.DesignModel.DSModel.IDSElement idsElement = DSDiagramStorageAccess.getInstance().FindByUid(DSUtils.UinHelper.getUid((entity).getUniqueName().getUin()));
			if (idsElement != null)
			{
				idsElement.Delete();
			}
			MethodSignatureRegex.UpdateMessagesForObject(entity.getParent());
		}
	}
}
