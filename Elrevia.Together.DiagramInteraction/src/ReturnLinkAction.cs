/*
 * A toolbox link action labelled "Return Link"; all its behaviour comes from
 * SequenceLinkToolboxState.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class ReturnLinkAction : SequenceLinkToolboxState
{
    public ReturnLinkAction(AbstractAction.ActionInitializer initializer) : base(initializer, "Return Link")
    {
    }
}
