/*
 * Paste performer whose GetTemplate ignores the passed template and returns the dependency link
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
	/// Paste performer for the Dependency link
	/// </summary>
	public class DependencyLinkPastePerformer : DMPasteLinkPerformer
	{
		protected override Entity GetTemplate(Element element, Entity template)
		{
			return DMPerformerUtil.GetDependencyLinkTemplate(element);
		}
	}
}
