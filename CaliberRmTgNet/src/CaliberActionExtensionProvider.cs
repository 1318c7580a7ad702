/*
 * Registers one IDE command that shows the Caliber integration pane. The constructor builds it
 * from a UI descriptor and an action initializer.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	class CaliberActionExtensionProvider : ActionExtensionProvider
{
	public CaliberActionExtensionProvider()
	{
		// install show command
		this.AddAction(this.CreateShowPaneAction());
	}

	#region Actions

	// independent command for showing the pane
	private IAction CreateShowPaneAction()
	{
		// The descriptor places the command in the global IDE group. Its title text comes from the
		// string resource addin_show_command_title.
		ActionUIDescriptor descriptor = new ActionUIDescriptor("$ide_global_group", 11);
		descriptor.SetUIResourceText((ActionUIResource)0, StringResources.Instance().GetString("addin_show_command_title"));
		// ShowCaliberPaneAction receives this initializer under the pane action id.
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$caliber_intagration_pane", descriptor);
		initializer.UseAreas.Add((ActionUseArea)1);
		return new ShowCaliberPaneAction(initializer);
	}
	#endregion
}
