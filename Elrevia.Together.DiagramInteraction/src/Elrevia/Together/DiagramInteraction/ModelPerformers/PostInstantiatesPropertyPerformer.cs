/*
 * Rebinds an object's messages after a property value on it has been set. The property name and
 * the new and old values are never consulted, so every set triggers a full
 * ActionUtil.RebindMessages.
 */
using System.Windows.Forms;

using Elrevia.Together.ModelBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Cache;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramInteraction.Util;


namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Summary description for PostInstantiatesPropertyPerformer.
	/// </summary>
	internal class PostInstantiatesPropertyPerformer : ModelBasics.BasicPerformers.BasicPostPropertyPerformer
	{
		#region Utility Methods
		protected override void PostSetValue(Element element, string propName, string newValue, string oldValue)
		{
			// An element that is not an Entity is passed on as null.
			ActionUtil.RebindMessages(element as Entity);
		}
		#endregion
	}
}
