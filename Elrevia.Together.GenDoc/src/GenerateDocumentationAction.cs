/*
 * Menu action that generates documentation for the chosen element and is enabled only when the
 * gendoc license feature is allowed.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class GenerateDocumentationAction : AbstractAction
{
	public GenerateDocumentationAction(AbstractAction.ActionInitializer initializer):base(initializer)
	{
	}

	public override bool Apply(IActionContext context)
	{
		return true;
	}

	/// <summary>
	/// The work happens here rather than in Apply, which only returns true. A Reference subject is
	/// replaced by its entity, and a subject that is not an Entity reaches GenerateDocumentation as
	/// null through the as cast.
	/// </summary>
	public override void PostApply(IActionContext context)
	{
		Element subj = context.Subject;
		if( subj == null )
			return;
		if ( subj is Reference )
			subj = ((Reference)subj).getEntity();
		Elrevia.Together.GenDoc.GenerateDocumentation _this = new Elrevia.Together.GenDoc.GenerateDocumentation(subj as Elrevia.Together.OpenAPI3.Model.Elements.Entity);
		_this.run();
	}

	public override bool CanApply(IActionContext context)
	{
		return Elrevia.Together.InternalAPI.License.LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.gendoc");
	}
}
