/*
 * Runs after an element's property changes. It clears the property cache of each live element
 * registered under that element's ID, for example an owner whose "Instantiates" value shows this
 * element's name.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class PostPropertyPerformer : BasicPostPropertyPerformer
	{
		protected override void PostSetValue(Element element, string propName, string newValue, string oldValue)
		{
			int id = element.getUniqueName().getID();
			IIdEnumerator idEnumerator = ElementIdRegistry.GetInstance().Get(id);
			while (idEnumerator.MoveNext())
			{
				Element element2 = ModelAccess.getInstance().findElement(idEnumerator.CurrentId);
				if (element2 != null && !element2.isDeleted())
				{
					((PropertyCache)element2).ClearPropertyCache(null, true);
				}
			}
		}
	}
}
