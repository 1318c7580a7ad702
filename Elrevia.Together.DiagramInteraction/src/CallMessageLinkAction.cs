/*
 * Creates a message link marked as a call. Apply stores Synchronization "call" in the context
 * before the base creation runs, and isCreateReference answers false for every input.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class CallMessageLinkAction : BaseCreateLinkAction
{
    public CallMessageLinkAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Message Link")
    {
    }

    public override bool Apply(IActionContext context)
    {
        AddElementPropertyToContext(context, "Synchronization", "call");
        return base.Apply(context);
    }

    protected override bool isCreateReference(Entity origin, Reference parentRef, Reference template)
    {
        return false;
    }
}
