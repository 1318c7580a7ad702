/*
 * Registers the interaction diagram's menu, toolbar and diagram actions with the action framework.
 * The constructor passes the diagram type name to the base class, then fills three registries in a
 * fixed order: action groups, actions built by the private Build methods, and action infos. The
 * action infos attach shared commands such as copy, delete and hide to the element type names held
 * in the static subject arrays. Each Build method assembles one or two ActionUIDescriptor objects
 * from localized strings and bitmaps and wraps them in an AbstractAction.ActionInitializer that
 * lists use areas, diagram types and subject element types. It then hands that initializer to a
 * concrete action class; the only state the class adds is its static arrays.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.DesignModel;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.ModelPerformers;
using Elrevia.Together.DiagramInteraction.Actions;

using System.Drawing.Drawing2D;

/// <summary>
/// Action provider for the "Interaction Diagram" type; the same literal is repeated throughout as
/// the diagram type and as a subject, so renaming the type means changing every occurrence,
/// including those in the subject arrays.
/// </summary>
internal class InteractionDiagramActionProvider : BaseActionExtensionProvider 
{

	/// <summary>
	/// The copy, cut and paste subject lists each hold only the diagram itself, so those commands
	/// are not registered here for links, activations or blocks.
	/// </summary>
	static string[] copySubjects =  new String [] 
	{
		 "Interaction Diagram",
	};
	static string[] cutSubjects =  new String [] 
	{
		 "Interaction Diagram",
	};
	static string[] pasteSubjects =  new String [] 
	{
		 "Interaction Diagram",
	};
	/// <summary>
	/// The widest subject list: the four link and block element types, Activation and the diagram
	/// itself. Three other fields alias this very array.
	/// </summary>
	static string[] deleteSubjects =  new String [] 
	{
		 "Collaboration Link",
		 "Message Link",
		 "Activation",
		 "Conditional Block",
		 "Interaction Diagram",
		 "Return Link",
	};
	/// <summary>
	/// Plain assignment of an array reference, not a copy: this field, showHideSubjects and
	/// allElementSubjects all point at the deleteSubjects array, so editing an element of any of
	/// them changes the subjects of every command that uses it.
	/// </summary>
	static string[] selectInModelViewSubjects =  deleteSubjects ;
	/// <summary>
	/// Same element types as deleteSubjects minus "Interaction Diagram", so hide is offered for the
	/// elements inside a diagram but not for the diagram itself.
	/// </summary>
	static string[] hideSubjects =  new String [] 
	{
		 "Collaboration Link",
		 "Message Link",
		 "Activation",
		 "Conditional Block",
		 "Return Link",
	};
	/// <summary>
	/// Deliberately empty, so the delete-from-view command registered with it names no subject
	/// types from this provider.
	/// </summary>
	static string[] deleteFromViewSubjects =  new String [] 
	{
	};
	static string[] addNewItemSubjects =  new String [] 
	{
		 "Interaction Diagram",
	};
	/// <summary>
	/// Another alias, this time of the empty deleteFromViewSubjects array, so add-as-shortcut also
	/// gets no subjects here; giving one of the two entries would silently give the other the same
	/// entries.
	/// </summary>
	static string[] addAsShortcutSubjects =  deleteFromViewSubjects ;
	static string[] allElementSubjects =  deleteSubjects ;
	static string[] openDiagramSubjects =  new String [] 
	{
		 "Interaction Diagram",
	};
	static string[] showHideSubjects =  deleteSubjects ;
	/// <summary>
	/// Same five element types as hideSubjects, listed in a different order; the diagram itself is
	/// not included.
	/// </summary>
	static string[] showElementsOnDiagramSubjects =  new String [] 
	{
		 "Collaboration Link",
		 "Message Link",
		 "Return Link",
		 "Activation",
		 "Conditional Block",
	};
	/// <summary>
	/// Rename is limited to the diagram and message links; activations, conditional blocks, return
	/// and collaboration links are not renamable through this registration.
	/// </summary>
	static string[] renameElementSubjects =  new String [] 
	{
		 "Interaction Diagram",
		 "Message Link",
	};
	
	/// <summary>
	/// The base constructor receives the diagram type name before any registration happens, and the
	/// three Add steps run in this order so the groups exist before the actions whose descriptors
	/// name them by id, and both exist before the action infos.
	/// </summary>
	public InteractionDiagramActionProvider():base("Interaction Diagram")
	{
		AddActionGroups();
		AddActions();
		AddActionInfos();
	}
	
	/// <summary>
	/// Builds and registers one action per Build method call; the order of these calls is the
	/// registration order. A new action needs both a Build method and a line here, otherwise it is
	/// never registered.
	/// </summary>
	private void AddActions()
	{
		AddAction(BuildActorAction());
		AddAction(BuildStatementBlockAction());
		AddAction(BuildShowAsCollaborationAction());
		AddAction(BuildShowAsSequenceAction());
		AddAction(BuildCollaborationDiagramAction());
		AddAction(BuildSequenceDiagramAction());
		AddAction(BuildChooseOperationAction());
		AddAction(BuildChooseOperationDynamicAction());
		AddAction(BuildUnlinkOperationAction());
		AddAction(BuildAddOperationAction());
		AddAction(BuildAddConstructorAction());
		AddAction(BuildAddDestructorAction());
		AddAction(BuildBranchWithPreviousAction());
		AddAction(BuildBranchWithNoneAction());
		AddAction(BuildEditConditionAction());
		AddAction(BuildAssociationLinkAction());
		AddAction(BuildAggregatesLinkAction());
		AddAction(BuildMessageLinkAction());
		AddAction(BuildSelfMessageLinkAction());
		AddAction(BuildDeliveryMessageLinkAction());
		AddAction(BuildReturnMessageLinkAction());
		AddAction(BuildClassForObjectAction());
		AddAction(BuildInterfaceForObjectAction());
		AddAction(BuildStructForObjectAction());
		AddAction(BuildModuleForObjectAction());
		AddAction(BuildImportClassAction());
		AddAction(BuildUnlinkClassAction());
		AddAction(BuildChooseClassDynamicAction());
		AddAction(BuildChooseClassAction());
		AddAction(BuildGoToClassAction());
	}
	
	/// <summary>
	/// Binds framework-wide command ids (prefixed with $) to the element types of this diagram,
	/// using either a subject array with null as the third argument or plain type-name strings.
	/// </summary>
	private void AddActionInfos()
	{
		AddActionInfo(new ActionInfo("$copy",copySubjects,null));
		AddActionInfo(new ActionInfo("$cut",cutSubjects,null));
		AddActionInfo(new ActionInfo("$paste",pasteSubjects,null));
		AddActionInfo(new ActionInfo("$delete",deleteSubjects,null));
		AddActionInfo(new ActionInfo("$add_newitem",addNewItemSubjects,null));
		// These entries use the overload that takes a single type name instead of an array, so
		// they apply to the diagram only.
		AddActionInfo(new ActionInfo("$paste_shortcut","Interaction Diagram"));
		AddActionInfo(new ActionInfo("$delete_from_view",deleteFromViewSubjects,null));
		// Here the diagram name is passed in both string positions, whereas the note-link entry
		// below passes null in the first position and the name only in the second.
		AddActionInfo(new ActionInfo("$create_note",  "Interaction Diagram"  ,"Interaction Diagram"));
		AddActionInfo(new ActionInfo("$create_note_link",null  , "Interaction Diagram"));
		AddActionInfo(new ActionInfo("$create_object", "Interaction Diagram"));
		AddActionInfo(new ActionInfo("$add_as_shortcut",addAsShortcutSubjects,null));
		AddActionInfo(new ActionInfo("$open_diagram",openDiagramSubjects,null));
		AddActionInfo(new ActionInfo("$show_elements_on_diagram",showElementsOnDiagramSubjects,null));
		AddActionInfo(new ActionInfo("$rename_element",renameElementSubjects,null));
		AddActionInfo(new ActionInfo("$update_diagram",  "Interaction Diagram"));
		AddActionInfo(new ActionInfo("$select_element_in_model_view",selectInModelViewSubjects,null));
		AddActionInfo(new ActionInfo("$select_all",  "Interaction Diagram"));
		// Hide and show/hide use the two-argument overload with an array and no trailing null,
		// unlike the entries above.
		AddActionInfo(new ActionInfo("$hide",hideSubjects));
		AddActionInfo(new ActionInfo("$show_hide",showHideSubjects));

		// Describes a node-part entry in the diagram use area for the "Interaction Diagram" type;
		// the trailing number is passed through as given.
		UIDescriptorInfo NodeContent_info = new UIDescriptorInfo(DescriptorInfoType.NodePart, ActionUseArea.Diagram, "Interaction Diagram", 10);
		// This is the second registration of "$create_object" in this method: the first binds it
		// by type name, this one attaches the node-part descriptor info, so both entries exist for
		// the same command id.
		AddActionInfo(new ActionInfo("$create_object", NodeContent_info));
	}
	
	/// <summary>
	/// Registers the menu groups that the action descriptors refer to by id. Some groups carry
	/// localized captions and a true flag, and several take a last string that is the id of another
	/// group registered here, tying them into chains.
	/// </summary>
	private void AddActionGroups()
	{
		// Group for the two view-conversion actions, which place themselves in it with their own
		// numbers 1 and 2.
		AddActionGroup(new ActionGroup("$diagram.interaction.change_view_type", 35));
		AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation_main", 11));
		// Captioned choose-operation group, tied by its last argument to
		// "$diagram.interaction.choose_operation_main" registered on the line above; that id must
		// match exactly or the tie is lost.
		AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation",2, true, ResProvider.GetString("dcm_menu_text_choose_operation_group"),"$diagram.interaction.choose_operation_main"));
		// The dynamic operation group is tied to the choose-operation group; its id is also used
		// as the id of the action built in BuildChooseOperationDynamicAction.
		AddActionGroup(new ActionGroup("$diagram.interaction.choose_operation_dynamic",2,"$diagram.interaction.choose_operation"));
		// Captioned group holding the two branch-anchor actions, which use numbers 10 and 20
		// inside it.
		AddActionGroup(new ActionGroup("$diagram.interaction.choose_branching_anchor",14, true, ResProvider.GetString("dcm_menu_text_choose_branching_anchor_group")));
		AddActionGroup(new ActionGroup("$diagram.class.object_class_related", 11));
		// Choose-class group tied to "$diagram.class.object_class_related"; the object actions
		// (import, unlink, go to class) sit in "$diagram.basic.object", which is tied to the same
		// group on the next line.
		AddActionGroup(new ActionGroup("$diagram.class.object_choose_class",1, true, ResProvider.GetString("text_choose_class_group"),"$diagram.class.object_class_related"));
		AddActionGroup(new ActionGroup("$diagram.basic.object",2,"$diagram.class.object_class_related"));
		// Dynamic class group chained under the choose-class group, mirroring the dynamic
		// operation group above.
		AddActionGroup(new ActionGroup("$diagram.class.object_choose_class_dynamic",1,"$diagram.class.object_choose_class"));
	}
	
	/// <summary>
	/// Builds the create-actor action from two descriptors: diagram_descriptor goes into the
	/// initializer as the default used in the main menu and toolbar, while node_descriptor replaces
	/// it for the diagram area.
	/// </summary>
	private IAction BuildActorAction()
	{
		ActionUIDescriptor diagram_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",980);
		diagram_descriptor.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_create_object_actor"));
		diagram_descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_actor16"));
		diagram_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_actor16"));
		diagram_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_object_actor"));


		// The diagram-area descriptor sits in the "$create" group and sets NodeText rather than
		// MenuText; both descriptors share the same bitmap and description strings.
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",15);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_object_actor"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_actor16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_object_actor"));

		// DesignTime action whose subject is the diagram itself, so it applies when the diagram is
		// the selected element rather than an element inside it.
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_object_actor",ActionKind.DesignTime, diagram_descriptor);
		action_initializer.SetUIDescriptor(ActionUseArea.Diagram, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Diagrams.Add("Interaction Diagram");
		action_initializer.Subjects.Add("Interaction Diagram");
		
		return new ActorCreateNodeAction(action_initializer);
	}
	
	/// <summary>
	/// Same two-descriptor pattern as the actor action, but offered only in the main menu and
	/// diagram area (no toolbar), with Activation and Conditional Block as subjects, so a
	/// conditional block is created on an existing activation or block.
	/// </summary>
	private IAction BuildStatementBlockAction()
	{
		ActionUIDescriptor diagram_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",230);
		diagram_descriptor.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_create_statement_block"));
		diagram_descriptor.SetUIResourceImage(ActionUIResource.SmallImage, ResProvider.GetBitmap("tb_statement_block16"));
		diagram_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_statement_block16"));
		diagram_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_statement_block"));


		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",50);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_statement_block"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_statement_block16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_statement_block"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_statement_block",ActionKind.DesignTime, diagram_descriptor);
		action_initializer.SetUIDescriptor(ActionUseArea.Diagram, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Diagrams.Add("Interaction Diagram");
		action_initializer.Subjects.Add("Activation");
		action_initializer.Subjects.Add("Conditional Block");
		
		return new ConditionalBlockAction(action_initializer);
	}
	
	/// <summary>
	/// Menu-only action converting the view of an interaction diagram; it and the sequence action
	/// below share the change_view_type group and differ only in their number, resources and action
	/// class.
	/// </summary>
	private IAction BuildShowAsCollaborationAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.change_view_type",2);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_show_as_collaboration"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_show_as_collaboration"));
		
		// Uses the initializer overload without an ActionKind, as do the operation link, unlink
		// and add actions further down.
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.show_as_collaboration",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Interaction Diagram");
		
		return new SequenceToCollaborationAction(action_initializer);
	}
	
	private IAction BuildShowAsSequenceAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.change_view_type",1);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_show_as_sequence"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_show_as_sequence"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.show_as_sequence",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Interaction Diagram");
		
		return new CollaborationToSequenceAction(action_initializer);
	}
	
	/// <summary>
	/// Creates a new collaboration-style interaction diagram. Its use area is Shortcut and its
	/// subjects are Package and Project, so it is offered on those elements rather than inside an
	/// interaction diagram.
	/// </summary>
	private IAction BuildCollaborationDiagramAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.create_other_diagram",53);
		desc.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("collaboration_diagram16"));
		// Unlike the menu actions, the create-diagram actions set both a 16- and a 32-pixel bitmap
		// and use Label instead of MenuText.
		desc.SetUIResourceImage(ActionUIResource.BigImage,
			ResProvider.GetBitmap("collaboration_diagram32"));
		desc.SetUIResourceText(ActionUIResource.Label,ResProvider.GetString("label_create_collaboration_diagram"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_create_collaboration_diagram"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_collaboration_diagram",ActionKind.DesignTime, desc);
		action_initializer.UseAreas.Add(ActionUseArea.Shortcut);
		action_initializer.Subjects.Add("Package");
		action_initializer.Subjects.Add("Project");
		
		return new InteractionDiagramCreateAction(action_initializer);
	}
	
	/// <summary>
	/// Counterpart of the collaboration diagram action with sequence resources, but it is built
	/// with SequenceDiagramAction rather than InteractionDiagramCreateAction.
	/// </summary>
	private IAction BuildSequenceDiagramAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.create_other_diagram",52);
		desc.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("sequence_diagram16"));
		desc.SetUIResourceImage(ActionUIResource.BigImage,
			ResProvider.GetBitmap("sequence_diagram32"));
		desc.SetUIResourceText(ActionUIResource.Label,ResProvider.GetString("label_create_sequence_diagram"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_create_sequence_diagram"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_sequence_diagram",ActionKind.DesignTime, desc);
		action_initializer.UseAreas.Add(ActionUseArea.Shortcut);
		action_initializer.Subjects.Add("Package");
		action_initializer.Subjects.Add("Project");
		
		return new SequenceDiagramAction(action_initializer);
	}
	
	/// <summary>
	/// Tool-kind actions like this one are toolbox entries: only a "$create" node descriptor, the
	/// Diagram use area and the interaction diagram type, with no main menu registration.
	/// </summary>
	private IAction BuildAssociationLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",60);
		// Text and image come from BasicResProvider while the description comes from ResProvider,
		// so the keys must exist in the two different resource sets.
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			BasicResProvider.GetString("tb_text_create_association_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			BasicResProvider.GetBitmap("tb_association_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_association_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_association_link",ActionKind.Tool,node_descriptor);
		action_initializer.Diagrams.Add("Interaction Diagram");
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		
		// The generic collaboration link tool is parameterized with the link type name
		// "Association Link"; the aggregates link below uses its own action class instead.
		return new CollaborationLinkToolboxState(action_initializer,"Association Link");
	}
	
	private IAction BuildAggregatesLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",65);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			BasicResProvider.GetString("tb_text_create_aggregates_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			BasicResProvider.GetBitmap("tb_aggregates_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_aggregates_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_aggregates_link",ActionKind.Tool, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Diagrams.Add("Interaction Diagram");
		
		return new AggregationLinkAction(action_initializer);
	}
	
	/// <summary>
	/// Call message link tool; it sets no subjects, unlike the self and return message tools below.
	/// </summary>
	private IAction BuildMessageLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",35);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_message_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_message_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_message_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_message_link",ActionKind.Tool,node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Diagrams.Add("Interaction Diagram");
		
		return new CallMessageLinkAction(action_initializer);
	}
	
	/// <summary>
	/// Delivery message tool: its resource keys say delivery/delivered, and it is backed by
	/// SynchronousMessageLinkAction.
	/// </summary>
	private IAction BuildDeliveryMessageLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",45);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_delivery_message_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_delivered_message_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_delivery_message_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_delivery_message_link",ActionKind.Tool,node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Diagrams.Add("Interaction Diagram");
		
		return new SynchronousMessageLinkAction(action_initializer);
	}
	
	/// <summary>
	/// Self message tool restricted to Object and Activation subjects, so it applies to a single
	/// selected lifeline element; it is built with CallMessageLinkCopyAction.
	/// </summary>
	private IAction BuildSelfMessageLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",40);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_self_message_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_self_message_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_self_message_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_self_message_link",ActionKind.Tool,node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Subjects.Add("Object");
		action_initializer.Subjects.Add("Activation");
		action_initializer.Diagrams.Add("Interaction Diagram");
		return new CallMessageLinkCopyAction(action_initializer);
	}
	
	/// <summary>
	/// Return message tool whose only subject is Activation, so a return link starts from an
	/// activation.
	/// </summary>
	private IAction BuildReturnMessageLinkAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$create",55);
		node_descriptor.SetUIResourceText(ActionUIResource.NodeText,
			ResProvider.GetString("tb_text_create_return_message_link"));
		node_descriptor.SetUIResourceImage(ActionUIResource.Image,
			ResProvider.GetBitmap("tb_return_link16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_return_message_link"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.tbx.create_return_message_link",ActionKind.Tool, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Diagram);
		action_initializer.Subjects.Add("Activation");
		action_initializer.Diagrams.Add("Interaction Diagram");
		
		return new ReturnLinkAction(action_initializer);
	}
	
	/// <summary>
	/// The descriptor has no text, image or description, only the choose_operation group and the
	/// number 0; ChooseOperationDynamicAction is left to supply its entries, which appear in the
	/// group named after this action's id.
	/// </summary>
	private IAction BuildChooseOperationDynamicAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.choose_operation" ,0);

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_operation_dynamic",ActionKind.DesignTime,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new ChooseOperationDynamicAction(action_initializer);
	}
	
	/// <summary>
	/// Static choose-operation entry for message links, in the same choose_operation group as the
	/// dynamic entries above but with its own localized text.
	/// </summary>
	private IAction BuildChooseOperationAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.choose_operation",10);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_choose_operation"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_choose_operation"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_operation",ActionKind.DesignTime,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new ChooseOperationAction(action_initializer);
	}
	
	/// <summary>
	/// Sits in the choose_operation_main group, which the captioned choose-operation group is tied
	/// to.
	/// </summary>
	private IAction BuildUnlinkOperationAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.choose_operation_main",20);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_unlink_operation"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_unlink_operation"));
		
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.unlink_operation",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new UnlinkOperationAction(action_initializer);
	}
	
	/// <summary>
	/// The add-operation, add-constructor and add-destructor actions share one pattern: create_new
	/// group, the same tb_operation16 bitmap and the Message Link subject, differing only in their
	/// number, strings and action class.
	/// </summary>
	private IAction BuildAddOperationAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.create_new",10);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_add_operation"));
		desc.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_operation16"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_add_operation"));
		
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.add_operation",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new CreateOperationAction(action_initializer);
	}
	
	private IAction BuildAddConstructorAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.create_new",20);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_add_constructor"));
		desc.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_operation16"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_add_constructor"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.add_constructor",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new CreateConstructorAction(action_initializer);
	}
	
	private IAction BuildAddDestructorAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.create_new",30);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_add_destructor"));
		desc.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_operation16"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_add_destructor"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.add_destructor",desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Message Link");
		
		return new CreateDestructorAction(action_initializer);
	}
	
	/// <summary>
	/// The two branching actions use ActionKind.Tool yet register for the main menu only, on a
	/// selected message link, inside the branching-anchor group.
	/// </summary>
	private IAction BuildBranchWithPreviousAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.choose_branching_anchor",10);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_branch_with_prev"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_branch_with_prev"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.branch_with_prev",ActionKind.Tool,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Message Link");
		
		return new BranchMessageWithPreviousAction(action_initializer);
	}
	
	private IAction BuildBranchWithNoneAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.interaction.choose_branching_anchor",20);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_branch_with_none"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_branch_with_none"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.branch_with_none",ActionKind.Tool,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Message Link");
		
		return new BranchMessageWithNoneAction(action_initializer);
	}
	
	/// <summary>
	/// Edit-condition action for conditional blocks; this descriptor constructor takes a second
	/// number after the group order, passed through as given.
	/// </summary>
	private IAction BuildEditConditionAction()
	{
		// InplaceEditAction is built from this initializer, whose id
		// "$diagram.interaction.edit_contidion" is the string other code must use to look up this
		// action.
		ActionUIDescriptor desc = new ActionUIDescriptor("$edit",50,113);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("dcm_menu_text_edit_condition"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_edit_condition"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.edit_contidion",ActionKind.DesignTime,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Conditional Block");
		
		return new InplaceEditAction(action_initializer);
	}
	
	private IAction BuildSdaTestAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$default",1);
		desc.SetUIResourceText(ActionUIResource.MenuText,"SDA Test");
		desc.SetUIResourceText(ActionUIResource.Description, "SDA Test");
		
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("SDATest",ActionKind.ModelMenu,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Interaction Diagram");

		return new SdaTestAction(action_initializer);
	}
	
	/// <summary>
	/// The four create-for-object actions put a create_new menu entry on a selected Object, with
	/// numbers 135, 140, 145 and 155.
	/// </summary>
	private IAction BuildClassForObjectAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",135);
		node_descriptor.SetUIResourceText(ActionUIResource.MenuText,
			ResProvider.GetString("text_create_class"));
		node_descriptor.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_class16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_class"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_class_for_object",  ActionKind.DesignTime,  node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Object");

		// Class and interface share CreateInstanceAction and pass the type name to create, while
		// struct and module use StructAction and VbNetModuleAction without a type-name argument.
		return new CreateInstanceAction(action_initializer, "Class");
	}
	
	private IAction BuildInterfaceForObjectAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",140);
		node_descriptor.SetUIResourceText(ActionUIResource.MenuText,
			ResProvider.GetString("text_create_interface"));
		node_descriptor.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_interface16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_interface"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_interface_for_object", ActionKind.DesignTime,node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Object");

		return new CreateInstanceAction(action_initializer,"Interface");
	}
	
	private IAction BuildStructForObjectAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",145);
		node_descriptor.SetUIResourceText(ActionUIResource.MenuText,
			ResProvider.GetString("text_create_struct"));
		node_descriptor.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_struct16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_struct"));
	
		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_struct_for_object",ActionKind.DesignTime, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Object");

		return new StructAction(action_initializer);
	}
	
	private IAction BuildModuleForObjectAction()
	{
		ActionUIDescriptor node_descriptor = new ActionUIDescriptor("$diagram.basic.create_new",155);
		node_descriptor.SetUIResourceText(ActionUIResource.MenuText,
			ResProvider.GetString("text_create_module"));
		node_descriptor.SetUIResourceImage(ActionUIResource.SmallImage,
			ResProvider.GetBitmap("tb_module16"));
		node_descriptor.SetUIResourceText(ActionUIResource.Description,
			ResProvider.GetString("action_description_create_module"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$create_module_for_object", ActionKind.DesignTime, node_descriptor);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.Subjects.Add("Object");

		return new VbNetModuleAction(action_initializer);
	}
	
	/// <summary>
	/// Import, unlink and go-to-class all sit in "$diagram.basic.object", which the groups method
	/// ties to "$diagram.class.object_class_related", and all take Object as their only subject.
	/// </summary>
	private IAction BuildImportClassAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.object",15);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_import_class"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_import_class"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$import_class",ActionKind.DesignTime,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Object");

		return new ImportClassAction(action_initializer);
	}
	
	private IAction BuildUnlinkClassAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.object",10);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_unlink_class"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_unlink_class"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$unlink_class",ActionKind.DesignTime,desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Object");

		return new UnlinkClassAction(action_initializer);
	}
	
	/// <summary>
	/// Go-to-class is backed by OpenSourceFileAction, so this entry opens the object's class source
	/// rather than selecting it on a diagram.
	/// </summary>
	private IAction BuildGoToClassAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.basic.object",20);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_goto_class"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_goto_class"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.go_to_class",ActionKind.DesignTime, desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Object");

		return new OpenSourceFileAction(action_initializer);
	}
	
	/// <summary>
	/// Text-free descriptor with number 0 in the choose-class group, matching the dynamic operation
	/// action; ChooseClassDynamicAction supplies its own entries.
	/// </summary>
	private IAction BuildChooseClassDynamicAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.class.object_choose_class", 0);

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_class_dynamic",ActionKind.DesignTime, desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Object");

		return new ChooseClassDynamicAction(action_initializer);
	}
	
	/// <summary>
	/// Static choose-class entry with number 1000 in the same group as the dynamic class entries,
	/// for a selected Object.
	/// </summary>
	private IAction BuildChooseClassAction()
	{
		ActionUIDescriptor desc = new ActionUIDescriptor("$diagram.class.object_choose_class",1000);
		desc.SetUIResourceText(ActionUIResource.MenuText,ResProvider.GetString("text_choose_class"));
		desc.SetUIResourceText(ActionUIResource.Description,ResProvider.GetString("action_description_choose_class"));

		AbstractAction.ActionInitializer action_initializer = new AbstractAction.ActionInitializer("$diagram.interaction.choose_class",ActionKind.DesignTime, desc);
		action_initializer.UseAreas.Add(ActionUseArea.MainMenu);
		action_initializer.UseAreas.Add(ActionUseArea.Toolbar);
		action_initializer.Subjects.Add("Object");
		return new ChooseClassAction(action_initializer);
	}
}
