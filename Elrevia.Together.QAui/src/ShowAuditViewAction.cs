using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.QAui.Actions;

/// <summary>
/// Action responsible for displaying the audit results message pane
/// </summary>
internal class ShowAuditViewAction : AbstractAction
{
	public ShowAuditViewAction()
	{
		AbstractAction.ActionInitializer actionInitializer = this.myInitializeAction();

		//--- Initialize the base class
		base.Initialize(actionInitializer);
	}

	/// <summary>
	/// Defines the <code>ActionInitializer</code> used to initialize this action.
	/// </summary>
	/// <returns>just initialized action</returns>
	private AbstractAction.ActionInitializer myInitializeAction()
	{
		AbstractAction.ActionInitializer initializer = new ActionInitializer();

		// Uses the same group as the audit action with a different order value, 40 against 35, so
		// both appear in that group.
		ActionUIDescriptor descriptor = new ActionUIDescriptor(QaActionExtensionProvider.QA_GROUP, 40);
		descriptor.SetUIResourceText( ActionUIResource.Dialog_Text, ResourceStrings.GetText("dcm_text_show_audit_view") );
		descriptor.SetUIResourceText( ActionUIResource.ToolTip, ResourceStrings.GetText("action_description_show_audit_view") );

		initializer.UIDescriptor = descriptor;
		initializer.Id = "$show_audit_view";
		initializer.Kind = ActionKind.ActionDialog;
		initializer.UseAreas.Add( ActionUseArea.Menu );

		return initializer;
	}

	/// <summary>
	/// Activates the audit results pane. Never fails.
	/// </summary>
	/// <param name="context">action context</param>
	/// <returns>always true</returns>
	public override bool Apply(IActionContext context)
	{
		// A null first argument leaves the choice of pane to the message pane manager; only the
		// pane type is given.
		MessagePaneManager.Instance.ActivatePane( null, PluginHolder.GetInstance().GetMessagePaneType() );
		return true;
	}

	/// <summary>
	/// Checks whether there are audit results to show.
	/// </summary>
	/// <param name="objContext">currently presented action context</param>
	/// <returns>true if at least one audit result pane exists</returns>
	public override bool IsApplicable(IActionContext objContext)
	{
		// The entry is hidden until at least one results pane of the audit type exists.
		return MessagePaneManager.Instance.GetSize( PluginHolder.GetInstance().GetMessagePaneType() ) > 0;
	}

	/// <summary>
	/// This method supplies a decision whether this action will apply in a given context
	/// i.e. whether the action should perform its background work.
	/// </summary>
	/// <param name="context">current action context</param>
	/// <returns>true if at least one audit result pane exists</returns>
	public override bool CanApply(IActionContext context)
	{
		// Same test as IsApplicable, so the action is never enabled without a results pane.
		return MessagePaneManager.Instance.GetSize( PluginHolder.GetInstance().GetMessagePaneType() ) > 0;
	}
}
