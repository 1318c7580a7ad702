/*
 * Builds the whole command set for sequence and collaboration diagrams and hands it to the base
 * class: menu groups, concrete actions, and action infos for shared commands. The constructor runs
 * three registration passes in a fixed order: groups first, then actions, then infos. Each
 * Create...Action method fills an ActionUIDescriptor with resource keys, a group id and a number.
 * It wraps that descriptor in an ActionInitializer listing use areas, diagram types and subject
 * element types, and returns a concrete action built from it. Static string arrays list the
 * element types each shared command applies to, and several fields share one array instance.
 */
#region Using directives

using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramInteraction.Properties;
using Elrevia.Together.DiagramInteraction.Util;

#endregion

namespace Elrevia.Together.DiagramInteraction.Actions
{
    /// <summary>
    /// Keeps no instance state of its own. Everything it builds during construction goes to the
    /// base through AddActionGroup, AddAction and AddActionInfo, so the provider is complete as
    /// soon as the constructor returns.
    /// </summary>
    class InteractionDiagramActionsExtensionProvider
        : BaseActionExtensionProvider
    {
        // selection is needed for copy&paste
        static string[] SUBJECTS_COPY = new string[]{
                     "rc:Collaboration Diagram"
                     ,"rc:Sequence Diagram"
            };

        static string[] SUBJECTS_CUT = new string[]{
                     "rc:Collaboration Diagram"
                     ,"rc:Sequence Diagram"
            };

        static string[] SUBJECTS_PASTE = new string[]{
                     "rc:Collaboration Diagram"
                     ,"rc:Sequence Diagram"
            };

        /// <summary>
        /// Subject types for $delete, covering both element kinds and diagrams. Three fields below
        /// point at this same array instance, so editing it changes delete, custom properties,
        /// select in model view and show/hide together.
        /// </summary>
        static string[] SUBJECTS_DELETE = new string[]{
                     "Collaboration Link"
                     ,"Message Link"
                     ,"Activation"
                     ,"Conditional Block"
                     ,"rc:Sequence Diagram"
                     ,"rc:Collaboration Diagram"
                     ,"Return Link"
            };

        /// <summary>
        /// This is a reference assignment, so the field shares SUBJECTS_DELETE's array rather than
        /// copying it. Static initializers run in text order, so this line must stay below
        /// SUBJECTS_DELETE or the field would be null.
        /// </summary>
        static string[] SUBJECTS_SELECT_IN_MODEL_VIEW = SUBJECTS_DELETE;

        /// <summary>
        /// Another alias of SUBJECTS_DELETE, used for $edit_custom_properties. The same text-order
        /// rule applies.
        /// </summary>
        static string[] SUBJECTS_EDIT_CUSTOM_PROPERTY = SUBJECTS_DELETE;

        /// <summary>
        /// Same element kinds as SUBJECTS_DELETE without the two diagram types, so $hide is
        /// registered only for diagram elements, not for the diagrams themselves.
        /// </summary>
        static string[] SUBJECTS_HIDE = new string[]{
                     "Collaboration Link"
                     ,"Message Link"
                     ,"Activation"
                     ,"Conditional Block"
                     ,"Return Link"
            };

        /// <summary>
        /// Only the two diagram types. Used directly for $delete_from_view and, through
        /// SUBJECTS_ADD_AS_SHORTCUT, for adding as shortcut and for navigating to the element.
        /// </summary>
        static string[] SUBJECTS_DELETE_FROM_VIEW = new string[]{
                     "rc:Sequence Diagram"
                     ,"rc:Collaboration Diagram"
            };

        /// <summary>
        /// Diagram types under which $add_newitem is registered. It is kept as a separate array
        /// even though its content matches the copy list.
        /// </summary>
        static string[] SUBJECTS_ADD_NEW_ITEM = new string[]{
                     "rc:Collaboration Diagram"
                     ,"rc:Sequence Diagram"
            };

        /// <summary>
        /// Alias of SUBJECTS_DELETE_FROM_VIEW. RegisterActionInfos passes it for both
        /// $add_as_shortcut and $navigate_to_element, so changing it affects both commands.
        /// </summary>
        static string[] SUBJECTS_ADD_AS_SHORTCUT = SUBJECTS_DELETE_FROM_VIEW;

        /// <summary>
        /// Diagram types that take the $open_diagram command.
        /// </summary>
        static string[] SUBJECTS_OPEN_DIAGRAM = new string[]{
					 "rc:Collaboration Diagram"
                     ,"rc:Sequence Diagram"
            };

        /// <summary>
        /// Alias of SUBJECTS_DELETE used for $show_hide. Unlike SUBJECTS_HIDE, it includes the two
        /// diagram types.
        /// </summary>
        static string[] SUBJECTS_SHOW_HIDE = SUBJECTS_DELETE;

        /// <summary>
        /// The same five element kinds as SUBJECTS_HIDE in a different order, used for
        /// $show_elements_on_diagram. No diagram type is listed.
        /// </summary>
        static string[] SUBJECTS_SHOW_ON_DIAGRAM = new string[]{
                     "Collaboration Link"
                     ,"Message Link"
                     ,"Return Link"
                     ,"Activation"
                     ,"Conditional Block"
            };
        // diagram rename not needed

        static string[] SUBJECTS_RENAME = new string[]{
                     "Message Link"
                     ,"Collaboration Link"
                     ,"Return Link"
            };

        #region Constructors

        /// <summary>
        /// Passes both diagram type ids and the group string to the base, then registers
        /// everything. Groups go in before the actions whose descriptors name them by id, and infos
        /// come last.
        /// </summary>
        public InteractionDiagramActionsExtensionProvider(string group)
            : base(new String[]{"rc:Sequence Diagram", "rc:Collaboration Diagram"}, group)
        {
            // Creates the menu group tree that the descriptors below refer to by id, such as
            // $diagram.interaction.choose_operation_main and $diagram.basic.object.
            RegisterActionGroups();
            // Interaction-specific actions, each built fresh by its factory method.
            RegisterActions();
            // Infos for shared commands identified by $ ids, restricted to the subject arrays
            // declared above.
            RegisterActionInfos();
        }

        #endregion

        #region Actions registration methods

        /// <summary>
        /// Calls each factory and passes the result to base.AddAction. The factories keep no state,
        /// so every call yields a new action object.
        /// </summary>
        private void RegisterActions()
        {
            // Object and actor creators appear both in the menus and in the toolbox.
            base.AddAction(CreateAddObjectAction());
            base.AddAction(CreateAddActorAction());
            // One toolbox-only statement block tool with a null block type, followed by one menu
            // creator per statement type.
            base.AddAction(CreateAddStatementBlockTbxAction());
            // The type list comes from InteractionModelUtil. Each entry yields an action id made
            // of $create_statement_block plus the type, so a repeated type would give a repeated
            // id. An empty list adds no menu creators.
            string[] statements = InteractionModelUtil.GetStatementTypes();
            for(int i = 0; i < statements.Length; i++)
            {
                base.AddAction(CreateAddStatementBlockAction(statements[i]));
            }
            // The two view switches split by subject: show as collaboration is offered on sequence
            // diagrams, and show as sequence on collaboration diagrams.
            base.AddAction(CreateShowAsCollaborationAction());
            base.AddAction(CreateShowAsSequenceAction());
            // Diagram creators, used only in the new diagram dialog.
            base.AddAction(CreateAddCollaborationDiagramAction());
            base.AddAction(CreateAddSequenceDiagramAction());
            
            // Message link commands: choosing, unlinking and adding operations, adding
            // constructors and destructors, branching, and editing conditions.
            base.AddAction(CreateChooseOperationAction());
            base.AddAction(CreateChooseOperationDynamicAction());
            base.AddAction(CreateUnlinkOperationAction());
            base.AddAction(CreateAddOperationAction());
            base.AddAction(CreateAddConstructorAction());
            base.AddAction(CreateAddDestructorAction());
            base.AddAction(CreateBranchWithPreviousAction());
            base.AddAction(CreateBranchWithNoneAction());
            base.AddAction(CreateEditConditionAction());
            
            // Toolbox link tools. Their ActionKind is Idle, where the object and statement block
            // creators use Create.
            base.AddAction(CreateAddAssociationLinkToolboxAction());
            base.AddAction(CreateAddAggregatesLinkToolboxAction());
            base.AddAction(CreateAddMessageLinkToolboxAction());
            base.AddAction(CreateAddSelfMessageLinkToolboxAction());
            base.AddAction(CreateAddDeliveredMessageLinkToolboxAction());
            base.AddAction(CreateAddReturnLinkToolboxAction());
            
            // Object commands: creating a classifier for the object, the design variants, adding
            // design operations and constructors, import, unlink, choose and go to class.
            base.AddAction(CreateAddClassForObjectAction());
            base.AddAction(CreateAddInterfaceForObjectAction());
            base.AddAction(CreateAddStructForObjectAction());
            base.AddAction(CreateAddModuleForObjectAction());
            base.AddAction(CreateAddDesignClassForObjectAction());
            base.AddAction(CreateAddDesignInterfaceForObjectAction());
            base.AddAction(CreateAddDesignOperationAction());
            base.AddAction(CreateAddDesignConstructorAction());
            base.AddAction(CreateImportClassAction());
            base.AddAction(CreateUnlinkClassAction());
            base.AddAction(CreateChooseClassDynamicAction());
            base.AddAction(CreateChooseClassAction());
            base.AddAction(CreateGotoClassAction());
            
            // Go to operation and select operation, both placed in the choose_operation_main
            // group.
            base.AddAction(CreateGoToOperationAction());
            base.AddAction(CreateSelectOperationAction());
        }

        /// <summary>
        /// Each ActionInfo ties a shared command id to subject types. Forms taking an array pass
        /// null as the third argument. Commands with a single diagram subject are added once per
        /// diagram type, so each such id appears twice below.
        /// </summary>
        private void RegisterActionInfos()
        {
            //copy
            base.AddActionInfo(new ActionInfo("$copy", SUBJECTS_COPY, null));
            //cut
            base.AddActionInfo(new ActionInfo("$cut", SUBJECTS_CUT, null));
            //paste
            base.AddActionInfo(new ActionInfo("$paste", SUBJECTS_PASTE, null));
            //delete 
            base.AddActionInfo(new ActionInfo("$delete", SUBJECTS_DELETE, null));
            //add new item
            base.AddActionInfo(new ActionInfo("$add_newitem", SUBJECTS_ADD_NEW_ITEM, null));
            //paste as shortcut
            base.AddActionInfo(new ActionInfo("$paste_shortcut", "rc:Sequence Diagram"));
            // $paste_shortcut is added twice, once per diagram type, using the single-string form.
            base.AddActionInfo(new ActionInfo("$paste_shortcut", "rc:Collaboration Diagram"));
            //delete from view
            base.AddActionInfo(new ActionInfo("$delete_from_view", SUBJECTS_DELETE_FROM_VIEW, null));
            //create note
            base.AddActionInfo(new ActionInfo("$create_note", "rc:Sequence Diagram", "rc:Sequence Diagram"));
            // The cast selects the overload whose second parameter is string. The note link
            // therefore has a null subject and only the sequence diagram as its last argument,
            // whereas the note above names the diagram in both places.
            base.AddActionInfo(new ActionInfo("$create_note_link", (string)null, "rc:Sequence Diagram"));

            // The same note and note-link pair for collaboration diagrams: the note takes the
            // diagram as both subject and last argument, and the link takes only the last
            // argument.
            base.AddActionInfo(new ActionInfo("$create_note", "rc:Collaboration Diagram", "rc:Collaboration Diagram"));
            base.AddActionInfo(new ActionInfo("$create_note_link", (string)null, "rc:Collaboration Diagram"));
            //add as shortcut to view
            base.AddActionInfo(new ActionInfo("$add_as_shortcut", SUBJECTS_ADD_AS_SHORTCUT, null));
            //navigate to element
            base.AddActionInfo(new ActionInfo("$navigate_to_element", SUBJECTS_ADD_AS_SHORTCUT, null));
            //open diagram
            base.AddActionInfo(new ActionInfo("$open_diagram", SUBJECTS_OPEN_DIAGRAM, null));
            //show/hide
            base.AddActionInfo(new ActionInfo("$show_elements_on_diagram", SUBJECTS_SHOW_ON_DIAGRAM, null));
            //rename
            base.AddActionInfo(new ActionInfo("$rename_element", SUBJECTS_RENAME, null));
            // rename diagram
            base.AddActionInfo(new ActionInfo("$rename_diagram", "rc:Sequence Diagram"));
            // Diagrams get their own $rename_diagram entry per type, while SUBJECTS_RENAME covers
            // only the three link kinds.
            base.AddActionInfo(new ActionInfo("$rename_diagram", "rc:Collaboration Diagram"));
            //update diagram
            base.AddActionInfo(new ActionInfo("$update_diagram", "rc:Sequence Diagram"));
            // $update_diagram, again once per diagram type.
            base.AddActionInfo(new ActionInfo("$update_diagram", "rc:Collaboration Diagram"));
            //custom properties
            base.AddActionInfo(new ActionInfo("$edit_custom_properties", SUBJECTS_EDIT_CUSTOM_PROPERTY, null));
            //select in model view
            base.AddActionInfo(new ActionInfo("$select_element_in_model_view", SUBJECTS_SELECT_IN_MODEL_VIEW, null));
            // select all standard edit action
            base.AddActionInfo(new ActionInfo("$select_all", "rc:Sequence Diagram"));
            // $select_all, once per diagram type.
            base.AddActionInfo(new ActionInfo("$select_all", "rc:Collaboration Diagram"));
            //show/hide
            base.AddActionInfo(new ActionInfo("$hide", SUBJECTS_HIDE));
            // $hide and $show_hide use the two-argument form with no third argument. $hide gets
            // element kinds only, while $show_hide also gets the diagrams.
            base.AddActionInfo(new ActionInfo("$show_hide", SUBJECTS_SHOW_HIDE));
        }

        /// <summary>
        /// The five-argument form carries a caption fetched from ResProvider and the id of its
        /// parent group. The three-argument form names only a parent. Each parent here is added
        /// before its children.
        /// </summary>
        private void RegisterActionGroups()
        {
            // Group for the two view-switch items, which carry numbers 2 (collaboration) and 1
            // (sequence) inside it.
            base.AddActionGroup(new ActionGroup("$diagram.interaction.change_view_type", 38));
            // Root of the operation tree. Inside it, unlink takes 20, go to takes 25, select takes
            // 7, and the captioned choose_operation child takes 2.
            base.AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation_main", 11));
            // Captioned child of choose_operation_main, with the caption key
            // dcm_menu_text_choose_operation_group. The fixed Choose Operation entry sits here at
            // 10, and the dynamic operation action at 0.
            base.AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation", 2, true, ResProvider.GetString("dcm_menu_text_choose_operation_group"), "$diagram.interaction.choose_operation_main"));
            // Uncaptioned child of choose_operation with number 2.
            base.AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation_dynamic", 2, "$diagram.interaction.choose_operation"));
            // Branching tree: branching_main and its captioned child choose_branching_anchor both
            // carry 14. The anchor group holds branch with previous at 10 and branch with none at
            // 20.
            base.AddActionGroup(new ActionGroup("$diagram.interaction.branching_main", 14));
            base.AddActionGroup(new ActionGroup("$diagram.interaction.choose_branching_anchor", 14, true, ResProvider.GetString("dcm_menu_text_choose_branching_anchor_group"), "$diagram.interaction.branching_main"));
            // Root of the object tree. Its children are the captioned choose-class group at 1 and
            // the uncaptioned $diagram.basic.object group at 2, which holds unlink (10), import
            // (15) and go to class (20).
            base.AddActionGroup(new ActionGroup("$diagram.class.object_class_related", 11));
            // Captioned with text_choose_class_group. The fixed Choose Class entry sits here at
            // 1000 and the dynamic class action at 0.
            base.AddActionGroup(new ActionGroup("$diagram.class.object_choose_class", 1, true, ResProvider.GetString("text_choose_class_group"), "$diagram.class.object_class_related"));
            base.AddActionGroup(new ActionGroup("$diagram.basic.object", 2, "$diagram.class.object_class_related"));
            // Added after object_choose_class, its parent, with number 1.
            base.AddActionGroup(new ActionGroup("$diagram.class.object_choose_class_dynamic", 1, "$diagram.class.object_choose_class"));
        }

        #endregion

        #region Actions creation methods

        /// <summary>
        /// Object creator with two descriptors. The menu one is in $diagram.basic.create_new at 960
        /// and has a name, icons and a description. The toolbox one is in $create at 10 and has a
        /// tooltip. Subjects are the diagram types themselves rather than an element kind.
        /// </summary>
        private IAction CreateAddObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 960);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_object",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_object16",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon,"tb_object16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_object",ResProvider);

            // The toolbox descriptor has no Name text, only ToolTipText, an icon and a
            // description.
            ActionUIDescriptor uiDescriptor1 = new ActionUIDescriptor("$create", 10);
            uiDescriptor1.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_object", ResProvider);
            uiDescriptor1.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_object16"/*toolbox icon*/, ResProvider);
            uiDescriptor1.SetUIResourceText(ActionUIResource.Description, "action_description_create_object", ResProvider);

            // The initializer receives the menu descriptor, with ActionKind.Create passed
            // explicitly.
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "&create_interaction_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            // Binds the second descriptor to the Toolbox area, so the toolbox entry takes its
            // tooltip and its $create placement from uiDescriptor1.
            actionInitializer.SetUIDescriptor(ActionUseArea.Toolbox, uiDescriptor1);

            // Three use areas are listed. The Toolbox one relies on the descriptor bound just
            // above.
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            // Each diagram type is added to Diagrams and Subjects as a pair.
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Subjects.Add("rc:Sequence Diagram");

            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            actionInitializer.Subjects.Add("rc:Collaboration Diagram");
            return new CreateInteractionObjectAction(actionInitializer);
        }

        /// <summary>
        /// Same two-descriptor pattern as the object creator, using actor resources, menu number
        /// 980 and toolbox number 15, and returning CreateActorAction.
        /// </summary>
        private IAction CreateAddActorAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 980);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_object_actor",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_actor16",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon,"tb_actor16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_object_actor",ResProvider);

            ActionUIDescriptor uiDescriptor1 = new ActionUIDescriptor("$create", 15);
            uiDescriptor1.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_object_actor", ResProvider);
            uiDescriptor1.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_actor16"/*toolbox icon*/, ResProvider);
            uiDescriptor1.SetUIResourceText(ActionUIResource.Description, "action_description_create_object_actor", ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_object_actor"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            // Toolbox placement for the actor comes from uiDescriptor1.
            actionInitializer.SetUIDescriptor(ActionUseArea.Toolbox, uiDescriptor1);

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Subjects.Add("rc:Sequence Diagram");

            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            actionInitializer.Subjects.Add("rc:Collaboration Diagram");
            return new CreateActorAction(actionInitializer);
        }

        /// <summary>
        /// Toolbox-only statement block tool in $create at 50, for sequence diagrams only, with
        /// Activation and Conditional Block as subjects. Unlike the menu variants, it carries no
        /// Name text.
        /// </summary>
        private IAction CreateAddStatementBlockTbxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 50);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_statement_block", ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_statement_block16"/*toolbox icon*/, ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_statement_block", ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_statement_block"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Subjects.Add("Activation");
            actionInitializer.Subjects.Add("Conditional Block");

            // A null block type, where each menu variant passes its own type string.
            return new CreateStatementBlockAction(actionInitializer, null);
        }

        /// <summary>
        /// Builds one menu creator for a statement type. Subjects and diagram match the toolbox
        /// tool, but the use areas are only the context menu and the main menu.
        /// </summary>
        private IAction CreateAddStatementBlockAction(string blockType)
        {
            // The number comes from GetCreateStatementBlockPriority, so the menu entries follow
            // the order of the statement type list inside create_new.
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", GetCreateStatementBlockPriority(blockType));
            // The name text is the value returned by GetStatementName, and the resource provider
            // argument is null. Every other SetUIResourceText in this file passes ResProvider or
            // BasicResProvider.
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, InteractionModelUtil.GetStatementName(blockType), null);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_statement_block16",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon,"tb_statement_block16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_statement_block", ResProvider);

            // For a type T the id is $create_statement_block followed directly by T with no
            // separator, giving each statement type its own id.
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_statement_block" + blockType
                    ,ActionKind.Create
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Subjects.Add("Activation");
            actionInitializer.Subjects.Add("Conditional Block");

            // The same blockType used in the id is handed to the action.
            return new CreateStatementBlockAction(actionInitializer, blockType);
        }

        /// <summary>
        /// Returns 230 + 1 + the block type's index in GetStatementTypes. With types at indexes 0,
        /// 1 and 2, the numbers are 231, 232 and 233. A type missing from the list makes IndexOf
        /// return -1, which yields 230.
        /// </summary>
        private int GetCreateStatementBlockPriority(string blockType)
        {
            int priority = 230;

            // The list is fetched again on every call, so RegisterActions triggers
            // GetStatementTypes once for its loop plus once per type.
            string[] statements = InteractionModelUtil.GetStatementTypes();
            // Array.IndexOf returns the first match, so two equal entries in the list would
            // receive the same number.
            priority = priority + 1 + Array.IndexOf(statements, blockType);

            return priority;
        }

        /// <summary>
        /// Context menu only, on a sequence diagram, in change_view_type at 2. The two-argument
        /// initializer leaves out ActionKind.
        /// </summary>
        private IAction CreateShowAsCollaborationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.change_view_type", 2);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_show_as_collaboration",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_show_as_collaboration",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.show_as_collaboration"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("rc:Sequence Diagram");
            return new ShowAsCollaborationAction(actionInitializer);
        }

        /// <summary>
        /// Mirror of the collaboration switch, with the collaboration diagram as subject and number
        /// 1.
        /// </summary>
        private IAction CreateShowAsSequenceAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.change_view_type", 1);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_show_as_sequence",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_show_as_sequence",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.show_as_sequence"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("rc:Collaboration Diagram");
            return new ShowAsSequenceAction(actionInitializer);
        }

        /// <summary>
        /// Used only in the new diagram dialog, in create_other_diagram at 53. It has small and
        /// large icons and uses Label text instead of Name. Subjects are the namespace, design
        /// namespace and project types.
        /// </summary>
        private IAction CreateAddCollaborationDiagramAction()
        {
            IActionUIDescriptorEx actionUIDescriptor = new ActionUIDescriptor("$diagram.basic.create_other_diagram", 53);
            actionUIDescriptor.SetUIResourceImage(
                    ActionUIResource.ToolBarButtonIcon
                    ,"collaboration_diagram16"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceImage(
                    ActionUIResource.LargeIcon
                    ,"collaboration_diagram32"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceText(
                    ActionUIResource.Label
                    ,"label_create_collaboration_diagram"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceText(
                    ActionUIResource.Description
                    ,"action_description_create_collaboration_diagram"
                    ,ResProvider
                    );

            // ActionKind.Create, with no Diagrams entry because the subjects are containers rather
            // than diagrams.
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_collaboration_diagram"
                    ,ActionKind.Create
                    ,actionUIDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.NewDiagramDialog);
            actionInitializer.Subjects.Add("rc:Namespace");
            actionInitializer.Subjects.Add("rc:design:Namespace");
            actionInitializer.Subjects.Add("Project");
            return new CreateCollaborationDiagramAction(actionInitializer);

        }

        /// <summary>
        /// Same as the collaboration diagram creator, with sequence resources and number 52.
        /// </summary>
        private IAction CreateAddSequenceDiagramAction()
        {
            IActionUIDescriptorEx actionUIDescriptor = new ActionUIDescriptor("$diagram.basic.create_other_diagram", 52);
            actionUIDescriptor.SetUIResourceImage(
                    ActionUIResource.ToolBarButtonIcon
                    ,"sequence_diagram16"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceImage(
                    ActionUIResource.LargeIcon
                    ,"sequence_diagram32"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceText(
                    ActionUIResource.Label
                    ,"label_create_sequence_diagram"
                    ,ResProvider
                    );
            actionUIDescriptor.SetUIResourceText(
                    ActionUIResource.Description
                    ,"action_description_create_sequence_diagram"
                    ,ResProvider
                    );

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_sequence_diagram"
                    ,ActionKind.Create
                    ,actionUIDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.NewDiagramDialog);
            actionInitializer.Subjects.Add("rc:Namespace");
            actionInitializer.Subjects.Add("rc:design:Namespace");
            actionInitializer.Subjects.Add("Project");
            return new CreateSequenceDiagramAction(actionInitializer);

        }

        /// <summary>
        /// Association link tool for collaboration diagrams only, at 60 in the toolbox. Tooltip and
        /// icon come from BasicResProvider and the description from ResProvider. It returns a
        /// CollaborationDiagramAction carrying the rc:design:AssociationLink type id.
        /// </summary>
        private IAction CreateAddAssociationLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 60);
            // The tooltip and icon keys are looked up in the assembly behind BasicResProvider, not
            // in ResProvider.
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_association_link", BasicResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_association_link16"/*toolbox icon*/, BasicResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_association_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_association_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            return new CollaborationDiagramAction(actionInitializer, "rc:design:AssociationLink");
        }

        /// <summary>
        /// Aggregates link tool at 65, collaboration diagrams only, with the same split between the
        /// two resource providers.
        /// </summary>
        private IAction CreateAddAggregatesLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 65);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_aggregates_link", BasicResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_aggregates_link16"/*toolbox icon*/, BasicResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_aggregates_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_aggregates_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            return new CreateAggregatesLinkAction(actionInitializer);
        }

        /// <summary>
        /// Message link tool at 35 for both diagram types, with no subject restriction.
        /// </summary>
        private IAction CreateAddMessageLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 35);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_message_link", ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_message_link16"/*toolbox icon*/, ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_message_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_message_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            return new CreateMessageLinkAction(actionInitializer);
        }

        /// <summary>
        /// Delivered message tool at 45 for both diagram types, with no subject restriction.
        /// </summary>
        private IAction CreateAddDeliveredMessageLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 45);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_delivery_message_link", ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_delivered_message_link16"/*toolbox icon*/, ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_delivery_message_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_delivery_message_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            return new CreateDeliveredMessageLinkAction(actionInitializer);
        }

        /// <summary>
        /// Self message tool at 40. Unlike the plain message tool, it lists Object and Activation
        /// as subjects.
        /// </summary>
        private IAction CreateAddSelfMessageLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 40);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_self_message_link", ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_self_message_link16"/*toolbox icon*/, ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_self_message_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_self_message_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);
            actionInitializer.Subjects.Add("Object");

            actionInitializer.Subjects.Add("Activation");

            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            actionInitializer.Diagrams.Add("rc:Collaboration Diagram");
            return new CreateSelfMessageLinkAction(actionInitializer);
        }

        /// <summary>
        /// Return link tool at 55, for sequence diagrams only, with Activation as its only subject.
        /// </summary>
        private IAction CreateAddReturnLinkToolboxAction()
        {
            ActionUIDescriptor uiDescriptor = new ActionUIDescriptor("$create", 55);
            uiDescriptor.SetUIResourceText(ActionUIResource.ToolTipText, "tb_text_create_return_message_link", ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.ToolBarButtonIcon, "tb_return_link16"/*toolbox icon*/, ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_return_message_link",ResProvider);

            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.tbx.create_return_message_link"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.Toolbox);

            actionInitializer.Subjects.Add("Activation");

            actionInitializer.Diagrams.Add("rc:Sequence Diagram");
            return new CreateReturnLinkAction(actionInitializer);
        }

        /// <summary>
        /// Dynamic operation list: a Flat action with no name or description, placed in
        /// choose_operation at 0 for message links.
        /// </summary>
        private IAction CreateChooseOperationDynamicAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_operation", 0);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.choose_operation_dynamic"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new ChooseOperationDynamicAction(actionInitializer);
        }

        /// <summary>
        /// Fixed Choose Operation entry in choose_operation at 10, Flat kind, for message links.
        /// </summary>
        private IAction CreateChooseOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_operation", 10);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_choose_operation",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_choose_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.choose_operation"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new ChooseOperationAction(actionInitializer);
        }

        /// <summary>
        /// Unlink operation in choose_operation_main at 20, built with the two-argument
        /// initializer.
        /// </summary>
        private IAction CreateUnlinkOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_operation_main", 20);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_unlink_operation",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_unlink_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.unlink_operation"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new UnlinkOperationAction(actionInitializer);
        }

        /// <summary>
        /// Adds an operation from a message link using BaseAddOperationAction with only the
        /// initializer. CreateAddDesignOperationAction uses the same texts, icon and number 10, but
        /// a different id and extra arguments.
        /// </summary>
        private IAction CreateAddOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 10);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_add_operation",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_operation16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_add_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.add_operation"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new BaseAddOperationAction(actionInitializer);
        }

        /// <summary>
        /// Go to operation at 25 in choose_operation_main. Its descriptor sets a Name but no
        /// Description.
        /// </summary>
        private IAction CreateGoToOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_operation_main", 25);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_go_to_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.go_to_operation"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new GoToMethodAction(actionInitializer);
        }

        /// <summary>
        /// Select operation at 7 in choose_operation_main, also with no Description.
        /// </summary>
        private IAction CreateSelectOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_operation_main", 7);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_select_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.select_operation"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new SelectMethodAction(actionInitializer);
        }

        /// <summary>
        /// Add constructor at 20, with add operation at 10 and add destructor at 30 in create_new.
        /// All three use tb_operation16.
        /// </summary>
        private IAction CreateAddConstructorAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 20);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_add_constructor",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_operation16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_add_constructor",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.add_constructor"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new AddConstructorAction(actionInitializer);
        }

        /// <summary>
        /// Add destructor at 30, with Message Link as subject in the context and main menus.
        /// </summary>
        private IAction CreateAddDestructorAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 30);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_add_destructor",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_operation16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_add_destructor",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.add_destructor"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new AddDestructorAction(actionInitializer);
        }

        /// <summary>
        /// Same descriptor content as add operation, with its own id. It builds
        /// BaseAddOperationAction with rc:design:Operation and true.
        /// </summary>
        private IAction CreateAddDesignOperationAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 10);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_add_operation",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_operation16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_add_operation",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.add_design_operation"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new BaseAddOperationAction(actionInitializer, "rc:design:Operation", true);
        }

        /// <summary>
        /// Same descriptor content as add constructor, with its own id. It builds
        /// BaseAddOperationAction with rc:design:Constructor and true.
        /// </summary>
        private IAction CreateAddDesignConstructorAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 20);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_add_constructor",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_operation16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_add_constructor",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.add_design_constructor"
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new BaseAddOperationAction(actionInitializer, "rc:design:Constructor", true);
        }

        /// <summary>
        /// Branching choice for message links in choose_branching_anchor at 10, context menu only,
        /// ActionKind Idle.
        /// </summary>
        private IAction CreateBranchWithPreviousAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_branching_anchor", 10);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_branch_with_prev",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_branch_with_prev",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.branch_with_prev"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new BranchWithPrevAction(actionInitializer);
        }

        /// <summary>
        /// The other branching choice, at 20 in the same group, also context menu only and Idle.
        /// </summary>
        private IAction CreateBranchWithNoneAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.interaction.choose_branching_anchor", 20);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_branch_with_none",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_branch_with_none",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.branch_with_none"
                    ,ActionKind.Idle
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Message Link");
            return new BranchWithNoneAction(actionInitializer);
        }

        /// <summary>
        /// Edit condition for conditional blocks, placed in the $edit group with a three-number
        /// descriptor. It is Flat and appears in the context menu only.
        /// </summary>
        private IAction CreateEditConditionAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$edit", 50, 113);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "dcm_menu_text_edit_condition",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_edit_condition",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.edit_contidion"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Conditional Block");
            return new EditConditionAction(actionInitializer);
        }

        /// <summary>
        /// The object classifier creators all share create_new, the main and context menus, and
        /// Object as subject. Class is at 135, interface at 140, struct at 145 and module at 155.
        /// </summary>
        private IAction CreateAddClassForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 135);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_class",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_class16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_class_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            // BaseObjectCreateAction is given the rc:Class type id. The interface variant below
            // gives rc:Interface.
            return new BaseObjectCreateAction(actionInitializer, "rc:Class");
        }

        private IAction CreateAddInterfaceForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 140);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_interface",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"t_interface",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_interface",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_interface_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            return new BaseObjectCreateAction(actionInitializer, "rc:Interface");
        }

        /// <summary>
        /// Struct and module build their own action classes rather than BaseObjectCreateAction with
        /// a type id.
        /// </summary>
        private IAction CreateAddStructForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 145);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_struct",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"t_structure",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_interface",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_struct_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            return new ObjectCreateStructAction(actionInitializer);
        }

        /// <summary>
        /// Module creator at 155 with the tb_module16 icon.
        /// </summary>
        private IAction CreateAddModuleForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 155);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_module",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_module16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_module",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_module_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            return new CreateModuleAction(actionInitializer);
        }

        /// <summary>
        /// Design class creator. It reuses 135 and the class texts and icon, with a distinct id,
        /// and passes rc:design:Class and true to BaseObjectCreateAction.
        /// </summary>
        private IAction CreateAddDesignClassForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 135);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_class",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"tb_class16",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_design_class_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            return new BaseObjectCreateAction(actionInitializer, "rc:design:Class", true);
        }

        /// <summary>
        /// Design interface creator. It reuses 140 and the interface texts and icon, and passes
        /// rc:design:Interface and true.
        /// </summary>
        private IAction CreateAddDesignInterfaceForObjectAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.create_new", 140);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_create_interface",ResProvider);
            uiDescriptor.SetUIResourceImage(ActionUIResource.MenuItemSmallIcon,"t_interface",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_create_interface",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$create_design_interface_for_object"
                    ,ActionKind.Create
                    ,uiDescriptor
                    );
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.Subjects.Add("Object");
            return new BaseObjectCreateAction(actionInitializer, "rc:design:Interface", true);
        }

        /// <summary>
        /// Import class in $diagram.basic.object at 15, Flat kind, with Object as subject.
        /// </summary>
        private IAction CreateImportClassAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.object", 15);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_import_class",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_import_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$import_class"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Object");
            return new ImportClassAction(actionInitializer);
        }

        /// <summary>
        /// Unlink class at 10 in $diagram.basic.object, Flat kind.
        /// </summary>
        private IAction CreateUnlinkClassAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.object", 10);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_unlink_class",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_unlink_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$unlink_class"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Object");
            return new UnlinkClassAction(actionInitializer);
        }

        /// <summary>
        /// Go to class at 20. Its id sits under $diagram.interaction, while its menu group is
        /// $diagram.basic.object.
        /// </summary>
        private IAction CreateGotoClassAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.basic.object", 20);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_goto_class",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_goto_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.go_to_class"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Object");
            return new GoToClassAction(actionInitializer);
        }

        /// <summary>
        /// Dynamic class list: no texts, number 0 in object_choose_class, Flat kind, the same
        /// pattern as the dynamic operation list.
        /// </summary>
        private IAction CreateChooseClassDynamicAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.class.object_choose_class", 0);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.choose_class_dynamic"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Object");
            return new ChooseClassDynamicAction(actionInitializer);
        }

        /// <summary>
        /// Fixed Choose Class entry in object_choose_class, numbered 1000 against 0 for the dynamic
        /// entry.
        /// </summary>
        private IAction CreateChooseClassAction()
        {
            IActionUIDescriptorEx uiDescriptor = new ActionUIDescriptor("$diagram.class.object_choose_class", 1000);
            uiDescriptor.SetUIResourceText(ActionUIResource.Name, "text_choose_class",ResProvider);
            uiDescriptor.SetUIResourceText(ActionUIResource.Description, "action_description_choose_class",ResProvider);
            AbstractAction.ActionInitializer actionInitializer = new AbstractAction.ActionInitializer(
                    "$diagram.interaction.choose_class"
                    ,ActionKind.Flat
                    ,uiDescriptor
                    );

            actionInitializer.UseAreas.Add(ActionUseArea.ContextMenu);
            actionInitializer.UseAreas.Add(ActionUseArea.MainMenu);
            actionInitializer.Subjects.Add("Object");
            return new ChooseClassAction(actionInitializer);
        }

        #endregion

        #region Service methods
        /// <summary>
        /// Resource provider for the assembly that defines DiagramCreateAction. Only the
        /// association and aggregates link tools use it, for their tooltip and icon keys.
        /// </summary>
        protected IResProvider BasicResProvider
        {
            get
            {
                #region UMLDesign resource provider assembly code

                // Asks ResourcesAccess.ResManager on every read and stores nothing in this class.
                return ResourcesAccess.ResManager.AssemblyResourceProvider(typeof(DiagramCreateAction).Assembly);

                #endregion
            }
        }
        #endregion
    }
}
