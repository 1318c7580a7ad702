/*
 * Registers the design-pattern actions with the host action framework when the provider is
 * constructed. The constructor adds the "$patterns" group and the two add-participant groups, then
 * the pattern actions, then ActionInfo entries that make the host's delete, select-in-model-view
 * and hide commands available for Pattern and Pattern Link elements. Three more actions are
 * registered only when Tracer.Debug is true, so release builds without that flag never show them.
 */
using System.Collections;

using Elrevia.Together.DesignPatterns.Diagnostic;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

using Tracer = Elrevia.Together.DesignPatterns.Diagnostic.Tracer;

namespace Elrevia.Together.DesignPatterns.Actions
{
    /// <summary>
    /// The action provider for the DesignPatterns plug-in class.
    /// </summary>
	public class PatternActionExtensionProvider : ActionExtensionProvider
	{
        #region Costructors
        /// <summary>
        /// Defualt constructor.
        /// </summary>
		public PatternActionExtensionProvider()
        {
            // create action group for the actions connected to Design Patterns
            AddActionGroup(
                new ActionGroup("$patterns", 40));

            AddActionGroup(new ActionGroup("$add_participant.submenu", 10, true, ResProvider.GetString("dcm_text_add_participant_dynamic")));
            // The third argument places this section group inside the "$add_participant.submenu"
            // group created just above, at priority 100.
            AddActionGroup(new ActionGroup("$add_participant.dsect", 100, "$add_participant.submenu"));

            // after this we add her all DP actions
            AddAction(new CreateByPatternAction());
            AddAction(new LinkByPatternAction());
            AddAction(new ParticipantActionProvider());
            AddAction(new PatternApplyAction(PatternResources.GetString("$Default_Inheritance_Action"),
                PatternResources.GetString("$Default_Inheritance_Action"),
                "$pattern_stub_implementation", "Create stub"));

            // Delete for Pattern Link is registered with an explicit null collection, while delete
            // for Pattern is registered later with the two-argument form.
            AddActionInfo(new ActionInfo("$delete", new string[] { "Pattern Link" }, (ICollection)null));
            
            // Each host command is registered once per metaclass, so Pattern and Pattern Link each
            // get their own ActionInfo entry.
            AddActionInfo(new ActionInfo("$select_element_in_model_view", "Pattern"));
            AddActionInfo(new ActionInfo("$select_element_in_model_view", "Pattern Link"));
            AddActionInfo(new ActionInfo("$hide", "Pattern"));
            AddActionInfo(new ActionInfo("$hide", "Pattern Link"));

            AddAction(new SaveAsTemplateAction());
            AddAction(new DeletePatternAction());
            AddAction(new HideParticipantsAction());
            AddAction(new ShowParticipantsAction());
            AddAction(new PatternOrganizerAction());
            AddAction(new PatternRegistryAction());
            AddActionInfo(new ActionInfo("$delete", "Pattern"));

            // These three actions exist only in debug tracing mode; without the flag they are
            // never added to the provider.
            if (Tracer.Debug)
            {
                AddAction(new RecognizePatternAction());
                AddAction(new TransformOptionsAction());
                AddAction(new TransformPimToPsmAction());
            }
        }
        #endregion
    }
}
