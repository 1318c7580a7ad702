/*
 * A main-menu command that opens the pattern registry organizer. It is always applicable. CanApply
 * enables it only when the "license.pattern.modify" feature is licensed, and Apply shows the
 * organizer.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

using Elrevia.Together.InternalAPI.License;

internal class PatternOrganizerAction : AbstractAction
{
    #region Constructors
    public PatternOrganizerAction()
    {
        ActionInitializer initializer = InitializeDescriptors();
        this.Initialize(initializer);
    }
    #endregion

    #region Overrided methods from ToolboxActionBase

    private ActionInitializer InitializeDescriptors()
    {
        ActionInitializer initializer = new ActionInitializer();

        // The menu entry sits in the "$patterns" group at priority 35, the same group and priority
        // used by the registry command.
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 35);
        descriptor.SetUIResourceText(ActionUIResource.Text, PatternResources.GetString("dcm_text_pattern_organizer"));
        descriptor.SetUIResourceText(ActionUIResource.Description, PatternResources.GetString("action_description_pattern_organizer"));

        initializer.UIDescriptor = descriptor;
        initializer.Id = "$pattern_organizer";
        initializer.Kind = ActionKind.Command;
        initializer.UseAreas.Add(ActionUseArea.MainMenu);

        return initializer;
    }


    /// <summary>
    /// Apply checks neither CanApply nor the context; it always returns true after showing the
    /// organizer.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        PatternPlugin.ShowRegistryOrganizer();
        return  true;
    }

    /// <summary>
    /// Visibility does not depend on the context; the license check in CanApply only controls
    /// whether the item is enabled.
    /// </summary>
    public override bool IsApplicable(IActionContext objContext)
    {
        return true;
    }

    public override bool CanApply(IActionContext context)
    {
        return LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.pattern.modify");
    }
    #endregion
}
