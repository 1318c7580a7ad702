/*
 * Creates a synchronous Message Link on sequence diagrams. Before the base creation runs, it puts
 * NonatomicDelivery set to True and Synchronization set to call into the context.
 */
using System;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

internal class SynchronousMessageLinkAction : SequenceLinkToolboxState
{
	public SynchronousMessageLinkAction(AbstractAction.ActionInitializer initializer) : base(initializer, "Message Link")
	{
	}

	public override bool Apply(IActionContext context)
	{
		AddElementPropertyToContext(context, "NonatomicDelivery", Boolean.TrueString);
		AddElementPropertyToContext(context, "Synchronization", "call");
		return base.Apply(context);
	}
}
