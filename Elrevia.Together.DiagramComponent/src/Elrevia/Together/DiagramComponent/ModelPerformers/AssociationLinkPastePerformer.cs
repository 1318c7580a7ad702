/*
 * Paste performer whose GetTemplate ignores the passed template and returns the association link
 * template that DMPerformerUtil derives from the pasted element.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Relation;
using Elrevia.Together.DiagramComponent.ModelPerformers;

namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Paste performer for the Association link
	/// </summary>
	public class AssociationLinkPastePerformer : DMPasteLinkPerformer
	{
		protected override Entity GetTemplate(Element element, Entity template)
		{
			return DMPerformerUtil.GetAssociationLinkTemplate(element);
		}
	}
}
