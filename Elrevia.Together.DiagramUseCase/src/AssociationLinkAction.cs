/*
 * Creates a link through the base link-creation action, after first adding a "@stereotype" value
 * of "communicate" to the action context so that the base Apply sees it.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class AssociationLinkAction : BaseCreateLinkAction
{
    public AssociationLinkAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Association Link")
    {
    }
    public override bool Apply(IActionContext context)
    {
        AddElementPropertyToContext(context, "@stereotype", "communicate");
        return base.Apply(context);
    }
}
