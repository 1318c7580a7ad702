/*
 * After a property value is set on an element, clears the element's whole property cache so cached
 * values are rebuilt, then saves the design storage for the element's id.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for PostViewtypePropertyPerformer.
	/// </summary>
	public class PostViewtypePropertyPerformer : ModelBasics.BasicPerformers.BasicPostPropertyPerformer
	{
		#region Utility Methods
		protected override void PostSetValue(Element element, string propName, string newValue, string oldValue)
		{
			PropertyCache propCache = 	(PropertyCache)element;
			propCache.ClearPropertyCache(null, true);
			DesignModelAccess.Model.SaveStorage(element.getUniqueName().getID());
		}
		#endregion
	}
}
