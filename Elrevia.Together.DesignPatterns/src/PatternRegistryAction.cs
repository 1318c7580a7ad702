/*
 * A main-menu command that opens the pattern registry dialog. It is applicable in every context
 * and enabled only when the "license.pattern.modify" feature is licensed. Apply shows the dialog
 * and always reports success.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.InternalAPI.License;

/// <summary>
/// Main menu action that opens the pattern registry.
/// </summary>
internal class PatternRegistryAction : AbstractAction
{
    #region Constructors
    public PatternRegistryAction()
    {
        ActionInitializer initializer = InitializeDescriptors();
        this.Initialize(initializer);
    }

    #endregion

    #region Overrided methods from ToolboxActionBase

	private ActionInitializer InitializeDescriptors()
	{
		ActionInitializer initializer = new ActionInitializer();

		// This descriptor uses the "$patterns" group and priority 35, the same values as the
		// organizer command.
		ActionUIDescriptor descriptor = new ActionUIDescriptor( "$patterns", 35);
		descriptor.SetUIResourceText( ActionUIResource.Text, PatternResources.GetString("dcm_text_pattern_registry"));
		descriptor.SetUIResourceText( ActionUIResource.Description, PatternResources.GetString("action_description_pattern_registry"));

		initializer.UIDescriptor = descriptor;
		initializer.Id = "$pattern_registry";
		initializer.Kind = ActionKind.Command;

		initializer.UseAreas.Add( ActionUseArea.MainMenu);

		return initializer;
	}
	#endregion

    #region Overrided methods from PatternBaseAction

    /// <summary>
    /// No license or context check happens here; the dialog opens and true is returned regardless.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        PatternPlugin.ShowPatternRegistryDialog();
        return true;
    }


    public override bool IsApplicable(IActionContext objContext)
    {
        return true;
    }

    /// <summary>
    /// This uses the same license feature as the organizer command, so both menu items are enabled
    /// or disabled together.
    /// </summary>
    public override bool CanApply(IActionContext context)
    {
        return LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.modify");
    }
    #endregion

}
