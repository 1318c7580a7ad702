/*
 * IDE action that is always applicable and runnable. After it applies, it makes the window held by
 * ActiveWindowHolder visible.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

	class ShowCaliberPaneAction : AbstractAction
{
	public ShowCaliberPaneAction(AbstractAction.ActionInitializer initializer) : base(initializer)
	{
	}

	public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
	{
		return true;
	}

	public override void PostApply(
		Elrevia.Together.OpenAPI3.Actions.IActionContext context)
	{
		// The pane is shown here, after Apply, which does nothing but report success.
		ActiveWindowHolder.Instance().ActiveWindow.Visible = true;
	}
	
	public override bool CanApply(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
	{
		return true;
	}

	public override bool IsApplicable(Elrevia.Together.OpenAPI3.Actions.IActionContext context)
	{
		return true;
	}
}
