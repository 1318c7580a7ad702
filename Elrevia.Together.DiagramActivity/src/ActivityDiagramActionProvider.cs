/*
 * Registers the activity-diagram actions with the base provider: seven actions built in this
 * class, plus ActionInfo entries that bind other action identifiers to this diagram's element
 * kinds. The static constructor fills the subject arrays before any instance exists, so the
 * instance constructor can run AddActions and then AddActionInfos, which reads those arrays. Each
 * Create method gets texts and bitmaps from ResProvider and puts them into UI descriptors. It adds
 * use areas, a diagram filter and subject kinds through an ActionInitializer, then passes that to
 * an action class with the element kind to create. Element kinds are plain strings, so names such
 * as "Activity" or "Object Flow" must be spelled alike everywhere.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramStateChart.Actions;
using Elrevia.Together.DiagramActivity.Actions;
internal class ActivityDiagramActionProvider : BaseActionExtensionProvider {
    /// <summary>
    /// Each subject array lists the element kinds an ActionInfo applies to. They are static, so
    /// every instance shares them, and they are set once by the static constructor.
    /// </summary>
    private static string[] cutSubjects;
    /// <summary>
    /// Refers to the same array object as cutSubjects, not a copy, so changing an element through
    /// either field changes both.
    /// </summary>
    private static string[] copySubjects;
    private static string[] pasteSubjects;
    private static string[] deleteFromViewSubjects;
    private static string[] deleteSubjects;
    private static string[] addNewItemSubjects;
    /// <summary>
    /// Refers to the same array object as deleteFromViewSubjects, so both hold the five node kinds
    /// without "Activity Diagram".
    /// </summary>
    private static string[] addAsShortcutSubjects;
    private static string[] hideSubjects;
    /// <summary>
    /// Refers to the deleteSubjects array, so it includes "Object Flow" and "Activity Diagram".
    /// </summary>
    private static string[] selectInModelViewSubjects;
    private static string[] openDiagramSubjects;
    /// <summary>
    /// Also refers to the deleteSubjects array, the same object as selectInModelViewSubjects.
    /// </summary>
    private static string[] showHideSubjects;
    private static string[] showElementsSubjects;
    private static string[] renameSubjects;
    /// <summary>
    /// The string passed to the base matches the diagram filter and subject used throughout this
    /// class. By the time this body runs, the static constructor has finished, so AddActionInfos
    /// never reads a null array.
    /// </summary>
    public ActivityDiagramActionProvider() : base("Activity Diagram") {
        this.AddActions();
        this.AddActionInfos();
    }
    /// <summary>
    /// Each Create method returns a new action object, so every provider instance registers its own
    /// seven actions.
    /// </summary>
    private void AddActions() {
        this.AddAction(this.CreateActivityAction());
        this.AddAction(this.CreateDecisionAction());
        this.AddAction(this.CreateSignalReceiptAction());
        this.AddAction(this.CreateSignalSendAction());
        this.AddAction(this.CreateSwimlaneAction());
        this.AddAction(this.CreateActivityDiagramAction());
        this.AddAction(this.CreateObjectFlowLinkAction());
    }
    /// <summary>
    /// Entries here use several ActionInfo constructor shapes: a subject array with a null
    /// collection, one subject string, a null string before a kind, a subject array alone, or a UI
    /// descriptor info.
    /// </summary>
    private void AddActionInfos() {
        // The cast fixes which ActionInfo overload the null argument binds to. Removing it can
        // change overload resolution or make the call ambiguous.
        base.AddActionInfo(new ActionInfo("$cut", cutSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$copy", copySubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$paste", pasteSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$delete", deleteSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$delete_from_view", deleteFromViewSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$add_newitem", addNewItemSubjects, (ICollection)null));
        // From here on, the same creation identifiers are registered once with "Activity Diagram"
        // and again with "Swimlane".
        base.AddActionInfo(new ActionInfo("$paste_shortcut", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_note", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_object", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_note", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_object", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_state", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_start", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_end", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_hfork", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_vfork", "Activity Diagram"));
        // These two identifiers are registered only for the "Activity" kind, not for the diagram
        // or swimlanes.
        base.AddActionInfo(new ActionInfo("$create_internal_transition", "Activity"));
        base.AddActionInfo(new ActionInfo("$create_deferred_event", "Activity"));
        base.AddActionInfo(new ActionInfo("$create_state", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_start", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_end", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_hfork", "Swimlane"));
        base.AddActionInfo(new ActionInfo("$create_vfork", "Swimlane"));
        // Uses the overload with a null string first and the kind third, unlike the two-argument
        // "$create_note" entries above.
        base.AddActionInfo(new ActionInfo("$create_note", (string)null, "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$create_note_link", (string)null, "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$add_as_shortcut", addAsShortcutSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$open_diagram", openDiagramSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$show_elements_on_diagram", showElementsSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$rename_element", renameSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$update_diagram", "Activity Diagram"));
        base.AddActionInfo(new ActionInfo("$select_element_in_model_view", selectInModelViewSubjects, (ICollection)null));
        base.AddActionInfo(new ActionInfo("$select_all", "Activity Diagram"));
        // Hide and show_hide use the array-only overload. showHideSubjects is the deleteSubjects
        // array, so it covers "Activity Diagram", while hideSubjects does not.
        base.AddActionInfo(new ActionInfo("$hide", hideSubjects));
        base.AddActionInfo(new ActionInfo("$show_hide", showHideSubjects));
        // Each toolbar entry gets a new UIDescriptorInfo. Reassigning the local variable later
        // does not alter the instance already passed to the earlier ActionInfo. The numbers 18 to
        // 70 used here differ from those in the Create methods (10, 12, 14, 16, 65, 75).
        IUIDescriptorInfo descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 18);
        base.AddActionInfo(new ActionInfo("$create_state", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 20);
        base.AddActionInfo(new ActionInfo("$create_start", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 22);
        base.AddActionInfo(new ActionInfo("$create_end", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 24);
        // "$create_history" appears only in this descriptor form and is not in the per-kind
        // entries above.
        base.AddActionInfo(new ActionInfo("$create_history", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 26);
        base.AddActionInfo(new ActionInfo("$create_object", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 55);
        base.AddActionInfo(new ActionInfo("$create_hfork", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 60);
        base.AddActionInfo(new ActionInfo("$create_vfork", descriptorInfo));
        descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.SINGLE, ActionUseArea.TB, "Activity Diagram", 70);
        base.AddActionInfo(new ActionInfo("$create_transition_link", descriptorInfo));
    }
    /// <summary>
    /// Builds two descriptors for one action. The menu descriptor goes to the initializer
    /// constructor, and the toolbar descriptor is attached only for ActionUseArea.TB. Both
    /// descriptors use the same tb_activity16 bitmap, which also serves TB_NORMAL and TB_SMALL.
    /// </summary>
    private IAction CreateActivityAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 910);
        menuDescriptor.SetUIResourceText(ActionUIResource.MENU, base.ResProvider.GetString("text_create_activity"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_NORMAL, base.ResProvider.GetBitmap("tb_activity16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_activity16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_activity"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 10);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_activity"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_activity16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_activity"));
        // PUSH_ACTION here, whereas the object-flow link action uses TOGGLE_ACTION.
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_activity", ActionKind.PUSH_ACTION, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.TB, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.CM);
        initializer.UseAreas.Add(ActionUseArea.TB_SMALL);
        initializer.UseAreas.Add(ActionUseArea.TB);
        // Diagrams limits the action to activity diagrams. Subjects name what may be selected when
        // it runs, and "State" is one of them even though it appears in none of the static arrays.
        initializer.Diagrams.Add("Activity Diagram");
        initializer.Subjects.Add("Activity Diagram");
        initializer.Subjects.Add("State");
        initializer.Subjects.Add("Swimlane");
        // The string given to CreateActivityNodeAction is the kind of element the action creates. It must match a name
        // used in the subject arrays.
        return new CreateActivityNodeAction(initializer, "Activity");
    }
    /// <summary>
    /// Same shape as CreateActivityAction, with group values 915 and 12 and decision resources.
    /// </summary>
    private IAction CreateDecisionAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 915);
        menuDescriptor.SetUIResourceText(ActionUIResource.MENU, base.ResProvider.GetString("text_create_decision"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_NORMAL, base.ResProvider.GetBitmap("tb_decision16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_decision16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_decision"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 12);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_decision"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_decision16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_decision"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_decision", ActionKind.PUSH_ACTION, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.TB, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.CM);
        initializer.UseAreas.Add(ActionUseArea.TB_SMALL);
        initializer.UseAreas.Add(ActionUseArea.TB);
        initializer.Diagrams.Add("Activity Diagram");
        initializer.Subjects.Add("Activity Diagram");
        initializer.Subjects.Add("State");
        initializer.Subjects.Add("Swimlane");
        // "Decision" matches the spelling in the subject arrays, so cut, copy, delete and rename
        // entries apply to created decisions.
        return new CreateActivityNodeAction(initializer, "Decision");
    }
    /// <summary>
    /// Same shape as the other node actions, with group values 920 and 14.
    /// </summary>
    private IAction CreateSignalReceiptAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 920);
        menuDescriptor.SetUIResourceText(ActionUIResource.MENU, base.ResProvider.GetString("text_create_signal_receipt"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_NORMAL, base.ResProvider.GetBitmap("tb_signalreceipt16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_signalreceipt16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_signal_receipt"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 14);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_signal_receipt"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_signalreceipt16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_signal_receipt"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_signal_receipt", ActionKind.PUSH_ACTION, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.TB, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.CM);
        initializer.UseAreas.Add(ActionUseArea.TB_SMALL);
        initializer.UseAreas.Add(ActionUseArea.TB);
        initializer.Diagrams.Add("Activity Diagram");
        initializer.Subjects.Add("Activity Diagram");
        initializer.Subjects.Add("State");
        initializer.Subjects.Add("Swimlane");
        // "Signal Receipt" must match the entry in the subject arrays exactly, including the space
        // and capitals.
        return new CreateActivityNodeAction(initializer, "Signal Receipt");
    }
    /// <summary>
    /// Same shape, with group values 925 and 16.
    /// </summary>
    private IAction CreateSignalSendAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 925);
        menuDescriptor.SetUIResourceText(ActionUIResource.MENU, base.ResProvider.GetString("text_create_signal_send"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_NORMAL, base.ResProvider.GetBitmap("tb_signalsend16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_signalsend16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_signal_send"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 16);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_signal_send"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_signalsend16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_signal_send"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_signal_send", ActionKind.PUSH_ACTION, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.TB, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.CM);
        initializer.UseAreas.Add(ActionUseArea.TB_SMALL);
        initializer.UseAreas.Add(ActionUseArea.TB);
        initializer.Diagrams.Add("Activity Diagram");
        initializer.Subjects.Add("Activity Diagram");
        initializer.Subjects.Add("State");
        initializer.Subjects.Add("Swimlane");
        // The identifier says "signal_send", but the kind string is "Signal Sending". Only the
        // kind string is compared with the subject arrays.
        return new CreateActivityNodeAction(initializer, "Signal Sending");
    }
    /// <summary>
    /// Uses group values 975 and 65. The identifier and resource keys use the spelling "swimline",
    /// while the element kind is "Swimlane".
    /// </summary>
    private IAction CreateSwimlaneAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 975);
        menuDescriptor.SetUIResourceText(ActionUIResource.MENU, base.ResProvider.GetString("text_create_swimline"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_NORMAL, base.ResProvider.GetBitmap("tb_swimlane16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_swimlane16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_swimline"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 65);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_swimline"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_swimlane16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_swimline"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_swimline", ActionKind.PUSH_ACTION, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.TB, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.CM);
        initializer.UseAreas.Add(ActionUseArea.TB_SMALL);
        initializer.UseAreas.Add(ActionUseArea.TB);
        initializer.Diagrams.Add("Activity Diagram");
        // Only the diagram itself is a subject here, unlike the other node actions, which also
        // accept "State" and "Swimlane".
        initializer.Subjects.Add("Activity Diagram");
        // Uses the overload that takes two colours: an opaque grey with red, green and blue each
        // 200, and Color.Empty.
        return new CreateActivityNodeAction(initializer, "Swimlane", Color.FromArgb(200, 200, 200), Color.Empty);
    }
    /// <summary>
    /// Builds a single descriptor under "$diagram.basic.create_other_diagram" with 16 and 32 pixel
    /// bitmaps and a NEW_DIAGRAM label, and no toolbar descriptor.
    /// </summary>
    private IAction CreateActivityDiagramAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$diagram.basic.create_other_diagram", 55);
        descriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("activity_diagram16"));
        descriptor.SetUIResourceImage(ActionUIResource.TB_LARGE, base.ResProvider.GetBitmap("activity_diagram32"));
        descriptor.SetUIResourceText(ActionUIResource.NEW_DIAGRAM, base.ResProvider.GetString("label_create_activity_diagram"));
        descriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_activity_diagram"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_activity_diagram", ActionKind.PUSH_ACTION, descriptor);
        // Offered only in the TREE area, with no Diagrams filter, and only for "Package" or
        // "Project".
        initializer.UseAreas.Add(ActionUseArea.TREE);
        initializer.Subjects.Add("Package");
        initializer.Subjects.Add("Project");
        // The diagram kind string must equal the name passed to the base constructor and used in
        // the Diagrams filters.
        return new BaseCreateDiagramAction(initializer, "Activity Diagram");
    }
    /// <summary>
    /// Only a "$create" toolbar descriptor exists here, so the link action has no menu text.
    /// </summary>
    private IAction CreateObjectFlowLinkAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$create", 75);
        descriptor.SetUIResourceText(ActionUIResource.TB_TEXT, base.ResProvider.GetString("tb_text_create_objectflow_link"));
        descriptor.SetUIResourceImage(ActionUIResource.TB_SMALL, base.ResProvider.GetBitmap("tb_objectflow_link16"));
        descriptor.SetUIResourceText(ActionUIResource.DESCRIPTION, base.ResProvider.GetString("action_description_create_objectflow_link"));
        // TOGGLE_ACTION, unlike the push actions above. It is added only to TB, with no subjects.
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_objectflow_link", ActionKind.TOGGLE_ACTION, descriptor);
        initializer.UseAreas.Add(ActionUseArea.TB);
        initializer.Diagrams.Add("Activity Diagram");
        // "Object Flow" is in deleteSubjects, hideSubjects and showElementsSubjects, but not in
        // the cut, paste or rename arrays.
        return new BaseCreateLinkAction(initializer, "Object Flow");
    }
    /// <summary>
    /// Resolves a resource provider from the assembly that contains StateChartDiagramSmallImages,
    /// not from this class's ResProvider.
    /// </summary>
    protected IResProvider StateChartResProvider {
        get {
            return ResourcesAccess.ResManager.AssemblyResourceProvider(typeof(StateChartDiagramSmallImages).Assembly);
        }
    }
    /// <summary>
    /// Runs before the first instance constructor, so every array is set before AddActionInfos
    /// passes it on.
    /// </summary>
    static ActivityDiagramActionProvider() {
        // Lists the five node kinds plus "Activity Diagram", six names in all.
        cutSubjects = new string[6] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Activity Diagram"
        };
        // Copies only the reference, so copy and cut share one array.
        copySubjects = cutSubjects;
        // Has the same six names as cutSubjects but is a separate array object.
        pasteSubjects = new string[6] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Activity Diagram"
        };
        // The five node kinds only, without the diagram or "Object Flow".
        deleteFromViewSubjects = new string[5] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane"
        };
        // Seven names: the five node kinds, "Object Flow" and "Activity Diagram". Three other
        // fields reuse this array.
        deleteSubjects = new string[7] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Object Flow",
            "Activity Diagram"
        };
        // Only "Swimlane" and "Activity Diagram", the two kinds also used for the per-kind create
        // entries.
        addNewItemSubjects = new string[2] {
            "Swimlane",
            "Activity Diagram"
        };
        // Shares the deleteFromViewSubjects array.
        addAsShortcutSubjects = deleteFromViewSubjects;
        // The five node kinds plus "Object Flow", with no "Activity Diagram".
        hideSubjects = new string[6] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Object Flow"
        };
        // Shares the deleteSubjects array.
        selectInModelViewSubjects = deleteSubjects;
        // The only kind that the "$open_diagram" entry uses.
        openDiagramSubjects = new string[1] {
            "Activity Diagram"
        };
        // Shares the deleteSubjects array, as selectInModelViewSubjects does.
        showHideSubjects = deleteSubjects;
        // Same six names as hideSubjects but a separate array.
        showElementsSubjects = new string[6] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Object Flow"
        };
        // Same six names as cutSubjects, including "Activity Diagram" but not "Object Flow",
        // stored in its own array.
        renameSubjects = new string[6] {
            "Activity",
            "Decision",
            "Signal Receipt",
            "Signal Sending",
            "Swimlane",
            "Activity Diagram"
        };
    }
}
