/*
 * Runs after an element has been deleted and drops what other elements had cached about it. The
 * element's id keys DependencyCache, and each dependent element that can still be found and is not
 * deleted has its whole property cache cleared. The entry for the deleted id is then removed, so
 * it is not walked again.
 */
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for PostDeleteDestinationPerformer.
	/// </summary>
	internal class PostDeleteDestinationPerformer : ModelBasics.BasicPerformers.BasicPostDeletePerformer
	{
		#region Utility Methods
		protected override void PostDelete(Entity entity)
		{
			int uin = entity.getUniqueName().getID();
			IIdEnumerator ids = DependencyCache.Instance.Get(uin);
			while(ids.MoveNext())
			{
				Element e = ModelAccess.getInstance().findElement(ids.CurrentId);
				if(e!=null && (!(e.isDeleted())))
				{
					PropertyCache propCache = 	(PropertyCache)e;
					propCache.ClearPropertyCache(null, true);
				}
			}
			DependencyCache.Instance.Remove(uin);
		}
		#endregion
	}
}
