/*
 * Overrides only GetTemplate, returning the association link template DMPerformerUtil gives for
 * the link; all other behaviour comes from DMLinkPerformer.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Relation;
using Elrevia.Together.DiagramComponent.ModelPerformers;
namespace Elrevia.Together.DiagramComponent.ModelPerformers
{
	/// <summary>
	/// Auxiliary class for the cration of AssociationLinks
	/// </summary>
	public class AssociationLinkPerformer : DMLinkPerformer
	{
		protected override Entity GetTemplate(Entity link)
		{
			return DMPerformerUtil.GetAssociationLinkTemplate(link);
		}
	}
}
