/*
 * Registers the state-diagram commands with the base action provider. The constructor passes the
 * diagram kind name "State Diagram" to the base class. It then builds ten creation actions (eight
 * node kinds, one diagram and one link) and adds each one. After that it adds action-info entries
 * that bind shared commands such as cut, delete or rename to the element kind names they apply to.
 * The kind-name arrays are built once in the static constructor and shared by every instance. Each
 * creation method fills one or two UI descriptors from resource keys and wraps an
 * ActionInitializer in a node, link or diagram action.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

using System;
using System.Drawing;

/// <summary>
/// Provider for state diagrams; it has no state of its own beyond what it hands to the base class
/// through AddAction and AddActionInfo.
/// </summary>
internal class StateDiagramActionProvider : BaseActionExtensionProvider
{
    /// <summary>
    /// Lists of element kind names, one per shared command; several of these fields hold the same
    /// array object rather than a copy, so changing an element through one field changes it for
    /// every field that aliases it.
    /// </summary>
    private static String[] cutSubjects;
    private static String[] copySubjects;
    private static String[] pasteSubjects;
    private static String[] deleteFromViewSubjects;
    private static String[] deleteSubjects;
    private static String[] addNewItemSubjects;
    private static String[] addAsShortcutSubjects;
    private static String[] hideSubjects;
    private static String[] selectInModelViewSubjects;
    private static String[] openDiagramSubjects;
    private static String[] showHideSubjects;
    private static String[] showOnDiagramSubjects;
    private static String[] renameSubjects;

    /// <summary>
    /// Runs once, before the first instance is built, so every instance of the provider passes the
    /// same array objects to its ActionInfo entries.
    /// </summary>
    static StateDiagramActionProvider()
    {
        // Covers the seven state-diagram element kinds plus the diagram itself, but not
        // "Transition", so cut is not offered for transitions.
        cutSubjects = new String[]
                     {
                        "State", "Start State", "End State", "History", "Synchronization Bar",
                        "Internal Transition", "Deferred Event", "State Diagram"
                     };
        // Same array object as cutSubjects: copy always applies to exactly the kinds that cut
        // applies to.
        copySubjects = cutSubjects;
        // Holds the same names as cutSubjects but is a separate array, so paste can be changed
        // without affecting cut and copy.
        pasteSubjects = new String[]
                     {
                        "State", "Start State", "End State", "History", "Synchronization Bar",
                        "Internal Transition", "Deferred Event", "State Diagram"
                     };
        // Only the five kinds that appear as shapes on the diagram; internal transitions, deferred
        // events, transitions and the diagram itself are left out.
        deleteFromViewSubjects = new String[]
                     {
                        "State", "Start State", "End State", "History", "Synchronization Bar"
                     };
        // The widest list in the file and the only one holding both "Transition" and "State
        // Diagram"; three other fields alias it.
        deleteSubjects = new String[]
                     {
                        "State", "Start State", "End State", "History", "Synchronization Bar",
                        "Internal Transition", "Deferred Event", "Transition", "State Diagram"
                     };
        // New items can be added only under a state or a state diagram.
        addNewItemSubjects = new String[]
                     {
                        "State", "State Diagram"
                     };
        // Alias of deleteFromViewSubjects, so shortcuts are offered for the same five shape kinds
        // that can be removed from the view.
        addAsShortcutSubjects = deleteFromViewSubjects;
        // Like deleteSubjects but without "State Diagram", so a diagram cannot be hidden although
        // it can be shown or hidden through showHideSubjects.
        hideSubjects = new String[]
                     {
                        "State", "Start State", "End State", "History", "Synchronization Bar",
                        "Internal Transition", "Deferred Event", "Transition"
                     };
        // Alias of deleteSubjects: selecting in the model view is offered for every kind that can
        // be deleted, transitions and the diagram included.
        selectInModelViewSubjects = deleteSubjects;
        openDiagramSubjects = new String[]
                      {
                          "State Diagram"
                      };
        // Also an alias of deleteSubjects, unlike hideSubjects, which is a separate, shorter
        // array.
        showHideSubjects = deleteSubjects;
        // Same names as hideSubjects but held in a separate array.
        showOnDiagramSubjects = new String[]
                      {
                          "State", "Start State", "End State", "History", "Synchronization Bar",
                          "Internal Transition", "Deferred Event", "Transition"
                      };
        // Same names as cutSubjects in its own array; transitions are not renamed through this
        // entry.
        renameSubjects = new String[]
                      {
                          "State", "Start State", "End State", "History", "Synchronization Bar",
                          "Internal Transition", "Deferred Event", "State Diagram"
                      };
    }

    /// <summary>
    /// The base constructor receives "State Diagram" before the body runs; the body then registers
    /// the creation actions first and the action-info entries second.
    /// </summary>
    public StateDiagramActionProvider()
               : base("State Diagram")
        {
        initActions();
        initActionsInfo();
        }

    /// <summary>
    /// Adds the ten creation actions in a fixed order; each helper returns a fresh, fully
    /// configured IAction.
    /// </summary>
    private void initActions()
        {
        AddAction(_createStateAction());
        AddAction(_createStartStateAction());
        AddAction(_createEndStateAction());
        AddAction(_createHistoryAction());
        AddAction(_createHorizontalSyncBarAction());
        AddAction(_createVerticalSyncBarAction());
        AddAction(_createInternalTransitionAction());
        AddAction(_createDeferredEventAction());
        AddAction(_createStateDiagramAction());
        AddAction(_createTransitionAction());
        }

    /// <summary>
    /// Attaches shared commands to the state-diagram kinds; some command ids are added more than
    /// once, each time with different arguments.
    /// </summary>
    private void initActionsInfo()
        {
        // Array overload of ActionInfo: the command id, the kind names it applies to and a null
        // third argument.
        AddActionInfo(new ActionInfo("$cut", cutSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$copy", copySubjects,
                                     null));
        AddActionInfo(new ActionInfo("$paste", pasteSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$delete", deleteSubjects,
                                     null));
        // Removing from the view is limited to the five shape kinds, while $delete above uses the
        // wider deleteSubjects list.
        AddActionInfo(new ActionInfo("$delete_from_view",
                                     deleteFromViewSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$add_newitem",
                                     addNewItemSubjects,
                                     null));
        // Single-string overload, which names only the diagram kind rather than a list of
        // subjects.
        AddActionInfo(
            new ActionInfo("$paste_shortcut",
                           "State Diagram"));
        // The first of two $create_note entries; this one passes "State Diagram" in both string
        // positions.
        AddActionInfo(new ActionInfo("$create_note",
                                     "State Diagram", "State Diagram"));
        // Passes null in the first string position and the diagram name in the second, unlike the
        // note entry above, which fills both.
        AddActionInfo(new ActionInfo("$create_note_link",
                                     null, "State Diagram"));
        // A second $create_note entry, this time for "State".
        AddActionInfo(new ActionInfo("$create_note",
                                      "State"));
        // $create_object is registered three times here and below: for the diagram, for a state,
        // and through a UI descriptor.
        AddActionInfo(new ActionInfo("$create_object",
                                     "State Diagram"));
        AddActionInfo(new ActionInfo("$create_object",
                                     "State"));
        AddActionInfo(new ActionInfo("$add_as_shortcut",
                                     addAsShortcutSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$open_diagram",
                                     openDiagramSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$show_elements_on_diagram",
                                     showOnDiagramSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$rename_element",
                                     renameSubjects,
                                     null));
        AddActionInfo(
            new ActionInfo("$update_diagram",
                           "State Diagram"));
        AddActionInfo(new ActionInfo("$select_element_in_model_view",
                                     selectInModelViewSubjects,
                                     null));
        AddActionInfo(new ActionInfo("$select_all",
                                     "State Diagram"));
        // Two-argument form with no trailing null, used here for hide and in the next call for
        // show/hide.
        AddActionInfo(new ActionInfo("$hide",
                                     hideSubjects));
        AddActionInfo(new ActionInfo("$show_hide",
                                     showHideSubjects));
        // Builds a descriptor for the Diagram use area of "State Diagram" with a default
        // button-and-menu type; the number 27 is passed on as it stands.
        IUIDescriptorInfo uid =
            new UIDescriptorInfo(DescriptorInfoType.DefaultButtonAndMenu,
                                 ActionUseArea.Diagram, "State Diagram",
                                 27);
        // Third $create_object entry, which carries the UI descriptor built just above instead of
        // a kind name.
        AddActionInfo(new ActionInfo("$create_object", uid));
        }

    /// <summary>
    /// Builds the "create state" command and the pattern the next node helpers follow: a default
    /// descriptor, a Diagram-area descriptor, then an initializer that names the use areas,
    /// diagrams and subjects.
    /// </summary>
    private IAction _createStateAction()
        {
        // The default descriptor sits in the "$diagram.basic.create_new" group and supplies the
        // menu text, menu and tool images and the status-bar description.
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   930);
        dd.SetUIResourceText(ActionUIResource.Text, ResProvider.GetString("text_create_state"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_state16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_state16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_state"));

        // A second descriptor in the "$create" group for the Diagram area; it uses the "tb_text_"
        // text key but the same bitmap and status description as the default.
        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       10);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString("tb_text_create_state"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_state16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_state"));

        // Creative action with id "$create_state"; the default descriptor is used for every area
        // that has no override.
        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_state", ActionKind.Creative, dd);
        // Overrides the descriptor only for the Diagram area, so the main and context menus keep
        // the default descriptor dd.
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        // The action applies when either the diagram or a state is the subject.
        ai.Subjects.Add("State Diagram");
        ai.Subjects.Add("State");
        // BaseCreateNodeAction receives the kind name "State", which matches the names used in the
        // subject arrays.
        return new BaseCreateNodeAction(ai, "State");
        }

    /// <summary>
    /// Same structure as the state helper, with the "start" resource keys and the id
    /// "$create_start".
    /// </summary>
    private IAction _createStartStateAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   935);
        dd.SetUIResourceText(ActionUIResource.Text, ResProvider.GetString("text_create_start"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_start16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_start16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_start"));

        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       15);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString(
                                 "tb_text_create_start"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_start16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_start"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_start", ActionKind.Creative, dd);
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        ai.Subjects.Add("State Diagram");
        ai.Subjects.Add("State");
        // Uses the colour-taking node action with Color.Black and Color.Empty; Color.Empty is the
        // System.Drawing value for no colour, not a named colour.
        return new BaseCreateNodeActionWithSpecColors(ai,
                                                      "Start State",
                                                      Color.Black,
                                                      Color.Empty);
        }

    /// <summary>
    /// Mirror of the start-state helper with the "end" resource keys, the id "$create_end" and the
    /// same colour pair.
    /// </summary>
    private IAction _createEndStateAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   940);
        dd.SetUIResourceText(ActionUIResource.Text, ResProvider.GetString("text_create_end"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_end16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_end16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_end"));

        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       20);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString(
                                 "tb_text_create_end"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_end16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_end"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_end", ActionKind.Creative, dd);
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        ai.Subjects.Add("State Diagram");
        ai.Subjects.Add("State");
        return new BaseCreateNodeActionWithSpecColors(ai,
                                                      "End State",
                                                      Color.Black,
                                                      Color.Empty);
        }

    /// <summary>
    /// History follows the same pattern, but its only subject is "State", so it is not offered when
    /// the diagram itself is the subject.
    /// </summary>
    private IAction _createHistoryAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   945);
        dd.SetUIResourceText(ActionUIResource.Text,
                             ResProvider.GetString("text_create_history"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_history16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_history16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_history"));

        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       25);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString("tb_text_create_history"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_history16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_history"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_history", ActionKind.Creative, dd);
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        ai.Subjects.Add("State");
        return new BaseCreateNodeAction(ai, "History");
        }

    /// <summary>
    /// Horizontal synchronization bar; it has the same areas and subjects as a state but returns a
    /// dedicated action class instead of a generic node action.
    /// </summary>
    private IAction _createHorizontalSyncBarAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   965);
        dd.SetUIResourceText(ActionUIResource.Text,
                             ResProvider.GetString("text_create_hfork"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_hfork16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_hfork16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_hfork"));

        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       35);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString("tb_text_create_hfork"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_hfork16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_hfork"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_hfork",
                ActionKind.Creative, dd);
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        ai.Subjects.Add("State Diagram");
        ai.Subjects.Add("State");
        // The kind name is not passed here, so it must come from
        // HorizontalSynchronizationBarAction itself.
        return new HorizontalSynchronizationBarAction(ai);
        }

    /// <summary>
    /// Vertical counterpart of the horizontal bar helper, with the "vfork" resource keys and its
    /// own action class.
    /// </summary>
    private IAction _createVerticalSyncBarAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   970);
        dd.SetUIResourceText(ActionUIResource.Text,
                             ResProvider.GetString("text_create_vfork"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_vfork16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_vfork16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_vfork"));

        ActionUIDescriptor sd = new ActionUIDescriptor("$create",
                                                       40);
        sd.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString("tb_text_create_vfork"));
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_vfork16"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString("action_description_create_vfork"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_vfork", ActionKind.Creative, dd);
        ai.SetUIDescriptor(ActionUseArea.Diagram, sd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        ai.Subjects.Add("State Diagram");
        ai.Subjects.Add("State");
        ai.Diagrams.Add("State Diagram");
        return new VerticalSynchronizationBarAction(ai);
        }

    /// <summary>
    /// Internal transitions have only a default descriptor and no Diagram-area override, diagram
    /// entry or Diagram use area.
    /// </summary>
    private IAction _createInternalTransitionAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   950);
        dd.SetUIResourceText(ActionUIResource.Text,
                             ResProvider.GetString("text_create_internal_transition"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_internal16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_internal16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_internal_transition"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_internal_transition", ActionKind.Creative, dd);
        // Offered only from the main and context menus, and only when a state is the subject.
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.Subjects.Add("State");
        return new BaseCreateNodeAction(ai, "Internal Transition");
        }

    /// <summary>
    /// Same structure as the internal-transition helper, with the "deferred_event" keys and the
    /// kind "Deferred Event".
    /// </summary>
    private IAction _createDeferredEventAction()
        {
        ActionUIDescriptor dd =
            new ActionUIDescriptor("$diagram.basic.create_new",
                                   955);
        dd.SetUIResourceText(ActionUIResource.Text,
                             ResProvider.GetString("text_create_deferred_event"));
        dd.SetUIResourceImage(ActionUIResource.Image_Menu,
                              ResProvider.GetBitmap("tb_deferred16"));
        dd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_deferred16"));
        dd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_deferred_event"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_deferred_event", ActionKind.Creative, dd);
        ai.UseAreas.Add(ActionUseArea.MainMenu);
        ai.UseAreas.Add(ActionUseArea.ContextMenu);
        ai.Subjects.Add("State");
        return new BaseCreateNodeAction(ai, "Deferred Event");
        }

    /// <summary>
    /// Creates the diagram itself rather than an element inside it; it is the only helper with a
    /// single descriptor that sets Label and Image_Banner.
    /// </summary>
    private IAction _createStateDiagramAction()
        {
        // Group "$diagram.basic.create_other_diagram"; it uses a 16-pixel bitmap for the tool
        // image and a 32-pixel bitmap for the banner.
        ActionUIDescriptor sd =
            new ActionUIDescriptor(
                "$diagram.basic.create_other_diagram",
                54);
        sd.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("statechart_diagram16"));
        sd.SetUIResourceImage(ActionUIResource.Image_Banner,
                              ResProvider.GetBitmap("statechart_diagram32"));
        sd.SetUIResourceText(ActionUIResource.Label,
                             ResProvider.GetString(
                                 "label_create_statechart_diagram"));
        sd.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_statechart_diagram"));

        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_statechart_diagram",
                ActionKind.Creative, sd);
        // Offered only in the Page area when a package or project is the subject, never from
        // inside a state diagram.
        ai.UseAreas.Add(ActionUseArea.Page);
        ai.Subjects.Add("Package");
        ai.Subjects.Add("Project");
        // The diagram kind "State Diagram" matches the name given to the base constructor and the
        // only entry in openDiagramSubjects.
        return new BaseCreateDiagramAction(ai, "State Diagram");
        }

    /// <summary>
    /// Builds the transition command, the only link-creating action here and the only one of kind
    /// Extended rather than Creative.
    /// </summary>
    private IAction _createTransitionAction()
        {
        ActionUIDescriptor uc =
            new ActionUIDescriptor("$create",
                                   45);
        uc.SetUIResourceText(ActionUIResource.Text_Tool,
                             ResProvider.GetString(
                                 "tb_text_create_transition_link"));
        uc.SetUIResourceImage(ActionUIResource.Image_Tool,
                              ResProvider.GetBitmap("tb_transition_link16"));
        uc.SetUIResourceText(ActionUIResource.Description_Status,
                             ResProvider.GetString(
                                 "action_description_create_transition_link"));
        // The "$create" descriptor is passed in directly as the default, so there is no separate
        // Diagram-area override.
        AbstractAction.ActionInitializer ai =
            new AbstractAction.ActionInitializer(
                "$create_transition_link", ActionKind.Extended,
                uc);
        // Limited to the Diagram area of state diagrams and given no subjects, unlike the node
        // creation helpers.
        ai.UseAreas.Add(ActionUseArea.Diagram);
        ai.Diagrams.Add("State Diagram");
        // The link kind "Transition" matches the name in deleteSubjects, hideSubjects and
        // showOnDiagramSubjects.
        return new BaseCreateLinkAction(ai, "Transition");
        }
}
