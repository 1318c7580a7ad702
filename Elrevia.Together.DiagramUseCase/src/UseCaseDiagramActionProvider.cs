/*
 * Registers the actions of the use case diagram with the base action provider, under the name "Use
 * Case Diagram". The constructor first adds the concrete actions built by the factory methods,
 * then adds ActionInfo entries that turn on shared commands such as cut, copy, paste and delete
 * for the metaclasses in the static arrays at the end. Each factory builds UI descriptors from
 * resource strings and bitmaps. It wraps them in an action initializer that lists the use areas,
 * diagrams and subjects, and passes that initializer to a base node, link or diagram action.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

class UseCaseDiagramActionProvider : BaseActionExtensionProvider {
    /// <summary>
    /// The static subject arrays are initialized before this instance constructor runs, so
    /// RegisterActionInfos can already pass them. Concrete actions are added before the action
    /// infos.
    /// </summary>
    public UseCaseDiagramActionProvider()
        : base("Use Case Diagram") {
        RegisterActions();
        RegisterActionInfos();
    }

    /// <summary>
    /// Adds eight actions: four node creators, one diagram creator and three link creators. Each
    /// toolbar descriptor in the "$create" group gets its own second argument: actor 10, use case
    /// 15, communicates 35, extends 40, includes 45 and system boundary 55, with 50 taken by the
    /// generalization descriptor below.
    /// </summary>
    private void RegisterActions() {
        AddAction(CreateActorAction());
        AddAction(CreateUseCaseAction());
        AddAction(CreateSystemBoundaryAction());
        AddAction(CreateExtensionPointAction());
        AddAction(CreateUseCaseDiagramAction());
        AddAction(CreateCommunicatesLinkAction());
        AddAction(CreateExtendsLinkAction());
        AddAction(CreateIncludesLinkAction());
    }

    /// <summary>
    /// Entries that pass a subject array cover the metaclasses listed in it. Entries that pass
    /// strings name the metaclasses directly, as with "$paste_shortcut", "$update_diagram" and
    /// "$select_all" for the diagram.
    /// </summary>
    private void RegisterActionInfos() {
        AddActionInfo(new ActionInfo("$cut", CutSubjects, null));
        AddActionInfo(new ActionInfo("$copy", CopySubjects, null));
        AddActionInfo(new ActionInfo("$paste", PasteSubjects, null));
        AddActionInfo(new ActionInfo("$delete", DeleteSubjects, null));
        AddActionInfo(new ActionInfo("$delete_from_view", DeleteFromViewSubjects, null));
        AddActionInfo(new ActionInfo("$add_newitem", AddNewItemSubjects, null));
        AddActionInfo(new ActionInfo("$paste_shortcut", "Use Case Diagram"));
        // "$create_note" is registered twice, once with the diagram strings and once for "System
        // Boundary".
        AddActionInfo(new ActionInfo("$create_note", "Use Case Diagram", "Use Case Diagram"));
        AddActionInfo(new ActionInfo("$create_note", "System Boundary"));
        // Casting null to string fixes the argument's type, so overload resolution picks a
        // constructor that takes a string in that position.
        AddActionInfo(new ActionInfo("$create_note_link", (string)null, "Use Case Diagram"));
        AddActionInfo(new ActionInfo("$add_as_shortcut", AddAsShortcutSubjects, null));
        AddActionInfo(new ActionInfo("$open_diagram", OpenDiagramSubjects, null));
        AddActionInfo(new ActionInfo("$show_elements_on_diagram", ShowElementsSubjects, null));
        AddActionInfo(new ActionInfo("$update_diagram", "Use Case Diagram"));
        AddActionInfo(new ActionInfo("$rename_element", RenameSubjects, null));
        AddActionInfo(new ActionInfo("$select_element_in_model_view", SelectInModelViewSubjects, null));
        AddActionInfo(new ActionInfo("$select_all", "Use Case Diagram"));
        AddActionInfo(new ActionInfo("$hide", HideSubjects));
        AddActionInfo(new ActionInfo("$show_hide", ShowHideSubjects));
        // The generalization link has no action of its own in this provider. The shared
        // "$create_generalization_link" command is given a toolbar descriptor through an
        // action-specific UIDescriptorInfo tied to the toolbar and to "Use Case Diagram".
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$create", 50);
        descriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_generalization_link"));
        descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_generalization_link16") as Image);
        descriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_generalization_link"));
        IUIDescriptorInfo descriptorInfo = new UIDescriptorInfo(DescriptorInfoType.ActionSpecific, ActionUseArea.Toolbar, "Use Case Diagram", descriptor);
        AddActionInfo(new ActionInfo("$create_generalization_link", descriptorInfo));
    }

    /// <summary>
    /// The descriptor built for the "$diagram.basic.create_new" menu goes into the initializer's
    /// constructor, while the "$create" toolbar descriptor is attached separately with
    /// SetUIDescriptor. The action appears in the diagram browser, diagram view and toolbar, only
    /// on use case diagrams, with the diagram as its only subject, and creates an "Actor" node.
    /// </summary>
    private IAction CreateActorAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 210);
        menuDescriptor.SetUIResourceText(ActionUIResource.TopLevelMenuText, ResProvider.GetString("text_create_actor"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.HugeImage, ResProvider.GetBitmap("tb_actor16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_actor16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_actor"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 10);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_actor"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_actor16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_actor"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_actor", ActionKind.Create, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.Toolbar, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.DiagramBrowser);
        initializer.UseAreas.Add(ActionUseArea.DiagramView);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        initializer.Subjects.Add("Use Case Diagram");
        return new BaseCreateNodeAction(initializer, "Actor");
    }

    /// <summary>
    /// Built like the actor action, except that its subjects also include "System Boundary" as well
    /// as the diagram.
    /// </summary>
    private IAction CreateUseCaseAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 215);
        menuDescriptor.SetUIResourceText(ActionUIResource.TopLevelMenuText, ResProvider.GetString("text_create_usecase"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.HugeImage, ResProvider.GetBitmap("tb_usecase16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_usecase16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_usecase"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 15);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_usecase"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_usecase16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_usecase"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_usecase", ActionKind.Create, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.Toolbar, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.DiagramBrowser);
        initializer.UseAreas.Add(ActionUseArea.DiagramView);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        initializer.Subjects.Add("Use Case Diagram");
        initializer.Subjects.Add("System Boundary");
        return new BaseCreateNodeAction(initializer, "Use Case");
    }

    /// <summary>
    /// Built like the actor action, but it uses BaseCreateNodeActionWithSpecColors and passes a
    /// grey of 200, 200, 200 together with Color.Empty as the two colours.
    /// </summary>
    private IAction CreateSystemBoundaryAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 220);
        menuDescriptor.SetUIResourceText(ActionUIResource.TopLevelMenuText, ResProvider.GetString("text_create_system_boundary"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.HugeImage, ResProvider.GetBitmap("tb_system_boundary16"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_system_boundary16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_system_boundary"));
        ActionUIDescriptor toolbarDescriptor = new ActionUIDescriptor("$create", 55);
        toolbarDescriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_system_boundary"));
        toolbarDescriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_system_boundary16"));
        toolbarDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_system_boundary"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_system_boundary", ActionKind.Create, menuDescriptor);
        initializer.SetUIDescriptor(ActionUseArea.Toolbar, toolbarDescriptor);
        initializer.UseAreas.Add(ActionUseArea.DiagramBrowser);
        initializer.UseAreas.Add(ActionUseArea.DiagramView);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        initializer.Subjects.Add("Use Case Diagram");
        return new BaseCreateNodeActionWithSpecColors(initializer, "System Boundary", Color.FromArgb(200, 200, 200), Color.Empty);
    }

    /// <summary>
    /// Unlike the other node creators, it has only a menu descriptor with no small image, no
    /// toolbar use area and no Diagrams entry. Its only subject is "Use Case".
    /// </summary>
    private IAction CreateExtensionPointAction() {
        ActionUIDescriptor menuDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 225);
        menuDescriptor.SetUIResourceText(ActionUIResource.TopLevelMenuText, ResProvider.GetString("text_create_extension_point"));
        menuDescriptor.SetUIResourceImage(ActionUIResource.HugeImage, ResProvider.GetBitmap("tb_extension_point16"));
        menuDescriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_extension_point"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_extension_point", ActionKind.Create, menuDescriptor);
        initializer.UseAreas.Add(ActionUseArea.DiagramBrowser);
        initializer.UseAreas.Add(ActionUseArea.DiagramView);
        initializer.Subjects.Add("Use Case");
        return new BaseCreateNodeAction(initializer, "Extension Point");
    }

    /// <summary>
    /// Appears only in the Shortcut use area, within the "$diagram.basic.create_other_diagram"
    /// group, with "Package" and "Project" as subjects, and creates a "Use Case Diagram" through
    /// BaseCreateDiagramAction.
    /// </summary>
    private IAction CreateUseCaseDiagramAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$diagram.basic.create_other_diagram", 51);
        descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("usecase_diagram16"));
        descriptor.SetUIResourceImage(ActionUIResource.LargeImage, ResProvider.GetBitmap("usecase_diagram32"));
        descriptor.SetUIResourceText(ActionUIResource.Label, ResProvider.GetString("label_create_usecase_diagram"));
        descriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_usecase_diagram"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_use_case_diagram", ActionKind.Create, descriptor);
        initializer.UseAreas.Add(ActionUseArea.Shortcut);
        initializer.Subjects.Add("Package");
        initializer.Subjects.Add("Project");
        return new BaseCreateDiagramAction(initializer, "Use Case Diagram");
    }

    /// <summary>
    /// Each of the three link actions has only a toolbar descriptor, no subjects and the single
    /// diagram restriction. This one uses AssociationLinkAction, which adds the "communicate"
    /// stereotype to the context before creating an "Association Link".
    /// </summary>
    private IAction CreateCommunicatesLinkAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$create", 35);
        descriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_communicates_link"));
        descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_communicates_link16"));
        descriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_communicates_link"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_communicates_link", ActionKind.CreateLink, descriptor);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        return new AssociationLinkAction(initializer);
    }

    /// <summary>
    /// The action is a plain BaseCreateLinkAction for "Extends Link" and adds nothing to the
    /// context.
    /// </summary>
    private IAction CreateExtendsLinkAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$create", 40);
        descriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_extends_link"));
        descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_extends_link16"));
        descriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_extends_link"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_extends_link", ActionKind.CreateLink, descriptor);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        return new BaseCreateLinkAction(initializer, "Extends Link");
    }

    /// <summary>
    /// The action is a plain BaseCreateLinkAction for "Includes Link" and adds nothing to the
    /// context.
    /// </summary>
    private IAction CreateIncludesLinkAction() {
        ActionUIDescriptor descriptor = new ActionUIDescriptor("$create", 45);
        descriptor.SetUIResourceText(ActionUIResource.SmallIconText, ResProvider.GetString("tb_text_create_includes_link"));
        descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_includes_link16"));
        descriptor.SetUIResourceText(ActionUIResource.Description, ResProvider.GetString("action_description_create_includes_link"));
        AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_includes_link", ActionKind.CreateLink, descriptor);
        initializer.UseAreas.Add(ActionUseArea.Toolbar);
        initializer.Diagrams.Add("Use Case Diagram");
        return new BaseCreateLinkAction(initializer, "Includes Link");
    }
    /// <summary>
    /// These are the metaclass lists for the shared commands. Several names point to the same
    /// array: CopySubjects to CutSubjects, AddAsShortcutSubjects to DeleteFromViewSubjects, and
    /// SelectInModelViewSubjects and ShowHideSubjects to DeleteSubjects. Changing an element of one
    /// therefore changes all that share it. Static fields are initialized in text order, so each
    /// alias must stay below the array it copies, or it would hold null.
    /// </summary>
    static string[] CutSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Use Case Diagram" };
    static string[] CopySubjects = CutSubjects;
    /// <summary>
    /// This is a separate array, although its contents currently match CutSubjects.
    /// </summary>
    static string[] PasteSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Use Case Diagram" };
    static string[] DeleteFromViewSubjects = { "Actor", "Use Case", "System Boundary" };
    /// <summary>
    /// The Delete array, with its aliases, and the Hide and ShowElements arrays are the only ones
    /// that list link metaclasses. Of these, only Delete also includes the diagram.
    /// </summary>
    static string[] DeleteSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Extends Link", "Includes Link", "Communicates Link", "Use Case Diagram" };
    static string[] AddNewItemSubjects = { "Use Case", "Use Case Diagram" };
    static string[] AddAsShortcutSubjects = DeleteFromViewSubjects;
    static string[] HideSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Extends Link", "Includes Link", "Communicates Link" };
    static string[] SelectInModelViewSubjects = DeleteSubjects;
    static string[] OpenDiagramSubjects = { "Use Case Diagram" };
    static string[] ShowHideSubjects = DeleteSubjects;
    static string[] ShowElementsSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Extends Link", "Includes Link", "Communicates Link" };
    /// <summary>
    /// This is a separate array, although its contents currently match CutSubjects.
    /// </summary>
    static string[] RenameSubjects = { "Actor", "Use Case", "System Boundary", "Extension Point", "Use Case Diagram" };
}
