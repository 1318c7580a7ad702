/*
 * Builds and registers the basic diagram actions for an ActionExtensionProvider: menu groups,
 * concrete action objects, and action infos that tie action ids to element type names. The
 * constructor drives everything by calling the three registration methods once, in a fixed
 * sequence. Each Create method follows one recipe. It fills an ActionUIDescriptor with localized
 * text and bitmaps looked up by key through the inherited ResProvider, then wraps it in an
 * AbstractAction.ActionInitializer that carries the action id, kind and use areas. It then hands
 * that initializer to an action class. Plain string ids link the parts: descriptors and groups
 * name groups by id, and action infos name actions by id.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

using Elrevia.Together.DiagramBasics.Actions;



/// <summary>
/// Declares no fields. All registered state goes through the inherited AddActionGroup, AddAction
/// and AddActionInfo calls, and every resource lookup goes through ResProvider.
/// </summary>
internal class DiagramActionProvider : ActionExtensionProvider
{

	/// <summary>
	/// Groups are added before actions, so each group id named by a descriptor or a child group has
	/// already been added. Action infos are added last, after the actions whose ids they reference.
	/// Keep this sequence when adding entries.
	/// </summary>
	public DiagramActionProvider()
	{
		this.AddActionGroups();// add action groups
		this.AddActions();// add actions
		this.AddActionInfos();// add action infos


	}

	/// <summary>
	/// Adds 28 actions, one per Create method, and each call builds a new instance. Groups that
	/// appear in several descriptors, such as "$diagram.basic.view", collect items from many of
	/// these factories.
	/// </summary>
	void AddActions()
	{
		this.AddAction(this.CreateRenameElementAction());
		this.AddAction(this.CreateNewNoteAction());
		this.AddAction(this.CreateNewNoteLinkAction());
		this.AddAction(this.CreateNewObjectAction());
		this.AddAction(this.CreateFullLayoutAction());
		this.AddAction(this.CreateRouteAllLinksAction());
		this.AddAction(this.CreateRouteSelectedLinksAction());
		// Route link and route selected links both produce a RouteSelectedLinksAction. They differ
		// only in id, menu text and the element types their action infos list: shape types for
		// "$do_route_sel_links" and link types for "$do_route_link".
		this.AddAction(this.CreateRouteLinkAction());
		this.AddAction(this.CreateOptimizeAllSizeAction());
		this.AddAction(this.CreateOptimizeSelectedSizeAction());
		this.AddAction(this.CreateHideAction());
		this.AddAction(this.CreateShowHiddenAction());
		this.AddAction(this.CreateZoomInAction());
		this.AddAction(this.CreateZoomOutAction());
		this.AddAction(this.CreateActualSizeAction());
		this.AddAction(this.CreateFitInWindowAction());
		this.AddAction(this.CreateUpdateDiagramAction());
		this.AddAction(this.CreateDeleteFromViewAction());
		this.AddAction(this.CreatePasteShortcutAction());
		this.AddAction(this.CreateSelectInModelViewAction());
		this.AddAction(this.CreateSelectAllAction());
		this.AddAction(this.CreateAddNewDiagramAction());
		// The three link-creation actions share the "$create" toolbar group with the object action
		// and are limited to class and package diagrams.
		this.AddAction(this.CreateNewAssociationLinkAction());
		this.AddAction(this.CreateNewDependencyLinkAction());
		this.AddAction(this.CreateNewGeneralizationLinkAction());
		// The three link-type actions all take "Association Link" as their subject and sit in the
		// "$diagram.basic.link_type" submenu, in the order 1, 2, 3 given by their descriptors.
		this.AddAction(this.CreateAggregationLinkTypeAction());
		this.AddAction(this.CreateCompositionLinkTypeAction());
		this.AddAction(this.CreateAssociationLinkTypeAction());
	}

	/// <summary>
	/// Attaches action ids to element type names written as plain strings. The spelling matches the
	/// names passed to BaseCreateNodeAction and BaseCreateLinkAction in this class, such as "Note",
	/// "Object" and "Dependency Link". Some calls pass an array plus null, some pass only an array,
	/// some pass a single string, and the generalization infos pass a UIDescriptorInfo instead of
	/// type names.
	/// </summary>
	void AddActionInfos()
	{
		
		// No Create method in this class builds "$cut", "$copy", "$delete", "$add_as_shortcut" or
		// "$show_elements_on_diagram". These infos only attach element types to those ids.
		this.AddActionInfo(new ActionInfo("$cut"
			, new string[]{"Object"
						,"Note"
						}, null));
		this.AddActionInfo(new ActionInfo("$copy"
			, new string[]{"Object"
						,"Note"
						}, null));
		this.AddActionInfo(new ActionInfo("$copy", new string[]{"Object","Note"}, null));
		// Unlike cut and copy, delete also lists the two link types "Note Link" and "Dependency
		// Link".
		this.AddActionInfo(new ActionInfo("$delete"
			, new string[]{"Object"
						,"Note"
						,"Note Link"
						,"Dependency Link"
						}, null));
		// Matches the id given to DeleteSelectedReferencesAction in CreateDeleteFromViewAction and
		// names only Object and Note.
		this.AddActionInfo(new ActionInfo("$delete_from_view"
			, new string[]{"Object"
						,"Note"
						}, null));
		this.AddActionInfo(new ActionInfo("$add_as_shortcut"
			, new string[]{"Object"
						,"Note"
						}, null));
		this.AddActionInfo(new ActionInfo("$show_elements_on_diagram"
			, new string[]{"Object"
						,"Note"
						,"Note Link"
						,"Dependency Link"
						}, null));
		// Matches the id of ShowInModelExplorerAction from CreateSelectInModelViewAction. It lists
		// the same four types as delete and show-on-diagram.
		this.AddActionInfo(new ActionInfo("$select_element_in_model_view"
			, new string[]{"Object"
						,"Note"
						,"Note Link"
						,"Dependency Link"
						}, null));
		// Uses the single-string overload, so rename names exactly one type, Note.
		this.AddActionInfo(new ActionInfo("$rename_element"
			, "Note"));
		// The same 22 shape type names appear here for "$optimize_selected_size" and on the next
		// line for "$do_route_sel_links". Edit both arrays to keep them identical.
		this.AddActionInfo(new ActionInfo("$optimize_selected_size", new string[]{"Activity","Actor","Class","Struct","Enum","Delegate","Component","Decision","Synchronization Bar","History","Interface","Node","Note","Object","Package","Signal Receipt","Signal Sending","State","Subsystem","Swimlane","System Boundary","Use Case"}));
		this.AddActionInfo(new ActionInfo("$do_route_sel_links", new string[]{"Activity","Actor","Class","Struct","Enum","Delegate","Component","Decision","Synchronization Bar","History","Interface","Node","Note","Object","Package","Signal Receipt","Signal Sending","State","Subsystem","Swimlane","System Boundary","Use Case"}));
		// Lists 14 link type names for routing a single link. The Note Link and Dependency Link
		// names are shared with the delete, hide and show-hidden infos.
		this.AddActionInfo(new ActionInfo("$do_route_link", new string[]{"Aggregates Link","Association Link","Collaboration Link","Communicates Link","Dependency Link","Extends Link","Generalization Link","Implementation Link","Includes Link","Note Link","Object Flow","Pattern Link","Supports Link","Transition"}));
		// Hide and show-hidden use the two-argument form with no null third argument, and they
		// cover the same four types as delete.
		this.AddActionInfo(new ActionInfo("$hide", new string[]{"Object","Note","Note Link","Dependency Link"}));
		this.AddActionInfo(new ActionInfo("$show_hide", new string[]{"Object","Note","Note Link","Dependency Link"}));
		// Rebuilds the descriptor that CreateNewGeneralizationLinkAction builds: group "$create"
		// with 500, and the same tooltip, TOOLBAR24 image and description keys. Keep the two in
		// step when editing either.
		ActionUIDescriptor generalizationDesc = new ActionUIDescriptor("$create", 500);
		generalizationDesc.SetUIResourceText( ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_generalization_link") );
		generalizationDesc.SetUIResourceImage( ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_generalization_link16") );
		generalizationDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_create_generalization_link") );
		// One UIDescriptorInfo per diagram type, both sharing generalizationDesc. The diagram
		// names are the same strings added to Diagrams in CreateNewGeneralizationLinkAction.
		IUIDescriptorInfo classDiagramInfo = new UIDescriptorInfo( DescriptorInfoType.ACSG, ActionUseArea.ACTION_ZONE, "Class Diagram", generalizationDesc);
		IUIDescriptorInfo packageDiagramInfo = new UIDescriptorInfo( DescriptorInfoType.ACSG, ActionUseArea.ACTION_ZONE, "Package Diagram", generalizationDesc);
		// The same action id is registered twice, once for each diagram-specific info.
		this.AddActionInfo(new ActionInfo("$create_generalization_link", classDiagramInfo));
		this.AddActionInfo(new ActionInfo("$create_generalization_link", packageDiagramInfo));
	}

	/// <summary>
	/// Three ActionGroup overloads are used: id and number; id, number and parent id; and id,
	/// number, true and a localized caption, optionally followed by a parent id. Each parent,
	/// "$diagram.basic.add", "$diagram.basic.view" and "$diagram.basic.link", is added before the
	/// groups that name it.
	/// </summary>
	void AddActionGroups()
	{
		this.AddActionGroup(new ActionGroup("$diagram.basic.insert", 3));
		// Captioned parent of the three create groups that follow. Its caption comes from the
		// "menu_text_create_new" resource.
		this.AddActionGroup(new ActionGroup("$diagram.basic.add", 6, true, this.ResProvider.GetString("menu_text_create_new")));
		this.AddActionGroup(new ActionGroup("$diagram.basic.create_new", 1, "$diagram.basic.add"));
		this.AddActionGroup(new ActionGroup("$diagram.basic.create_diagram", 2, "$diagram.basic.add"));
		this.AddActionGroup(new ActionGroup("$diagram.basic.create_other_diagram", 3, "$diagram.basic.add"));
		// Parent of the zoom and layout submenus and of the update group. Several actions also
		// place themselves directly in this group.
		this.AddActionGroup(new ActionGroup("$diagram.basic.view", 33));
		this.AddActionGroup(new ActionGroup("$diagram.basic.zoom", 30, true, this.ResProvider.GetString("menu_text_zoom"), "$diagram.basic.view"));
		this.AddActionGroup(new ActionGroup("$diagram.basic.layout", 20, true, this.ResProvider.GetString("menu_text_layout"), "$diagram.basic.view"));
		this.AddActionGroup(new ActionGroup("$diagram.basic.update", 35, "$diagram.basic.view"));
		this.AddActionGroup(new ActionGroup("$diagram.basic.note", 100));
		// Parent of the captioned link-type submenu that holds the three LinkTypeAction items.
		this.AddActionGroup(new ActionGroup("$diagram.basic.link", 38));
		this.AddActionGroup(new ActionGroup("$diagram.basic.link_type", 1, true, this.ResProvider.GetString("menu_text_link_type"), "$diagram.basic.link"));
	}

	/// <summary>
	/// Uses the initializer overload without an ActionKind, like the link-type actions. It offers
	/// rename in the model tree and on the canvas inside the "$edit" group.
	/// </summary>
	private IAction CreateRenameElementAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$edit", 50, 113);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_rename"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_rename_description"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$rename_element", uiDesc);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new RenameElementAction(initializer);
	}

	/// <summary>
	/// Builds two descriptors. The menu one goes in "$diagram.basic.create_new" with a TOOLBAR16
	/// image. The second, set only for ACTION_ZONE through SetUIDescriptor, goes in
	/// "$diagram.basic.note" with a tooltip and a TOOLBAR24 image, and both reuse the "tb_note16"
	/// bitmap. BaseCreateNodeAction receives "Note" as the element type name.
	/// </summary>
	private IAction CreateNewNoteAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.create_new", 1010);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_create_note"));
		uiDesc.SetUIResourceImage( ActionUIResource.TOOLBAR16, this.ResProvider.GetBitmap("tb_note16") );
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_create_note" ));
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$diagram.basic.note", 10);
		uiDescForTBAndActionZone.SetUIResourceText(ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_note"));
		uiDescForTBAndActionZone.SetUIResourceImage(ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_note16"));
		uiDescForTBAndActionZone.SetUIResourceText(ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_create_note"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_note", ActionKind.CREATE, uiDesc);
		initializer.SetUIDescriptor( ActionUseArea.ACTION_ZONE, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		return new BaseCreateNodeAction(initializer, "Note");
	}

	/// <summary>
	/// Has only the action-zone descriptor and only the ACTION_ZONE use area, with the SHADOW_PATH
	/// kind. Unlike the other link factories, it adds no Diagrams entries.
	/// </summary>
	private IAction CreateNewNoteLinkAction()
	{
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$diagram.basic.note", 15);
		uiDescForTBAndActionZone.SetUIResourceText(ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_note_link"));
		uiDescForTBAndActionZone.SetUIResourceImage(ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_note_link16"));
		uiDescForTBAndActionZone.SetUIResourceText(ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_create_note_link"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer ("$create_note_link", ActionKind.SHADOW_PATH, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		return new CreateNoteLinkAction(initializer);
	}

	/// <summary>
	/// Mirrors note creation, with the CREATE kind, two descriptors and three use areas. Here the
	/// action-zone descriptor goes in the shared "$create" group with 960, the same number the menu
	/// descriptor uses in "$diagram.basic.create_new".
	/// </summary>
	private IAction CreateNewObjectAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.create_new", 960);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_create_object"));
		uiDesc.SetUIResourceImage( ActionUIResource.TOOLBAR16, this.ResProvider.GetBitmap("tb_object16") );
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_create_object" ));
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$create", 960);
		uiDescForTBAndActionZone.SetUIResourceImage( ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_object16") );
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_object") );
		uiDescForTBAndActionZone.SetUIResourceText(ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_create_object"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_object", ActionKind.CREATE, uiDesc);
		initializer.SetUIDescriptor( ActionUseArea.ACTION_ZONE, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		return new BaseCreateNodeAction(initializer, "Object");
	}

	/// <summary>
	/// Adds SHADOW_PATH kind, the action zone only, and Diagrams limited to "Class Diagram" and
	/// "Package Diagram". The link type name "Generalization Link" is what BaseCreateLinkAction
	/// receives. AddActionInfos builds an identical descriptor for this id.
	/// </summary>
	private IAction CreateNewGeneralizationLinkAction()
	{
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$create", 500);
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_generalization_link") );
		uiDescForTBAndActionZone.SetUIResourceImage( ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_generalization_link16") );
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_create_generalization_link") );
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_generalization_link", ActionKind.SHADOW_PATH, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		initializer.Diagrams.Add( "Class Diagram");
		initializer.Diagrams.Add( "Package Diagram");
		return new BaseCreateLinkAction(initializer, "Generalization Link");
	}

	/// <summary>
	/// Same shape as the generalization factory, with 510 in "$create" and the "Association Link"
	/// type name. That name is also the subject of the three link-type actions.
	/// </summary>
	private IAction CreateNewAssociationLinkAction()
	{
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$create", 510);
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_association_link") );
		uiDescForTBAndActionZone.SetUIResourceImage( ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_association_link16") );
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_create_association_link") );
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_association_link", ActionKind.SHADOW_PATH, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		initializer.Diagrams.Add( "Class Diagram");
		initializer.Diagrams.Add( "Package Diagram");
		return new BaseCreateLinkAction(initializer, "Association Link");
	}

	/// <summary>
	/// Same shape again, with 520 in "$create" and "Dependency Link". That name also appears in the
	/// delete, hide and show-hidden infos.
	/// </summary>
	private IAction CreateNewDependencyLinkAction()
	{
		ActionUIDescriptor uiDescForTBAndActionZone = new ActionUIDescriptor("$create", 520);
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.TOOLTIP, this.ResProvider.GetString("tb_text_create_dependency_link") );
		uiDescForTBAndActionZone.SetUIResourceImage( ActionUIResource.TOOLBAR24, this.ResProvider.GetBitmap("tb_dependency_link16") );
		uiDescForTBAndActionZone.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_create_dependency_link") );
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$create_dependency_link", ActionKind.SHADOW_PATH, uiDescForTBAndActionZone);
		initializer.UseAreas.Add( ActionUseArea.ACTION_ZONE);
		initializer.Diagrams.Add( "Class Diagram");
		initializer.Diagrams.Add( "Package Diagram");
		return new BaseCreateLinkAction(initializer, "Dependency Link");
	}

	/// <summary>
	/// With route all links (20) and optimize all sizes (30), this fills the
	/// "$diagram.basic.layout" submenu at 10. It is the only one of the three with a TOOLBAR16
	/// image.
	/// </summary>
	private IAction CreateFullLayoutAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.layout", 10);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_do_full_layout"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$do_full_layout", ActionKind.CLICK, uiDesc);
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_do_full_layout" ));
		uiDesc.SetUIResourceImage( ActionUIResource.TOOLBAR16, this.ResProvider.GetBitmap("mn_layout") );
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new LayoutDiagramAction(initializer);
	}

	/// <summary>
	/// Routes through RouteLinksAction. The selected-link and single-link variants below use
	/// RouteSelectedLinksAction instead.
	/// </summary>
	private IAction CreateRouteAllLinksAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.layout", 20);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_do_route_all_links"));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$do_route_all_links", ActionKind.CLICK, uiDesc);
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_do_route_all_links" ));
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new RouteLinksAction(initializer);
	}

	/// <summary>
	/// Placed directly in "$diagram.basic.view" with 20, not in the layout submenu that holds route
	/// all links.
	/// </summary>
	private IAction CreateRouteSelectedLinksAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.view", 20);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_do_route_sel_links"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_do_route_sel_links" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$do_route_sel_links", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new RouteSelectedLinksAction(initializer);
	}

	/// <summary>
	/// Shares the action class, group and number 20 with the selected-links factory above. Only the
	/// id and the resource keys differ.
	/// </summary>
	private IAction CreateRouteLinkAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.view", 20);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_do_route_link"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_do_route_link" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$do_route_link", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new RouteSelectedLinksAction(initializer);
	}

	/// <summary>
	/// Placed in the layout submenu at 30. Its selected-shapes counterpart,
	/// CreateOptimizeSelectedSizeAction, sits directly in the view group, also at 30.
	/// </summary>
	private IAction CreateOptimizeAllSizeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.layout", 30);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_optimize_all_size"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_optimize_all_size" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$optimize_all_size", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new OptimizeAllShapeSizesAction(initializer);
	}

	/// <summary>
	/// Hide (40) and show hidden (50) sit side by side in "$diagram.basic.view", as
	/// HideSelectedReferencesAction and ShowHiddenElementsAction.
	/// </summary>
	private IAction CreateHideAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.view", 40);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_hide"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_hide" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$hide", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new HideSelectedReferencesAction(initializer);
	}

	private IAction CreateShowHiddenAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.view", 50);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_show_hide"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_show_hide" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$show_hide", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new ShowHiddenElementsAction(initializer);
	}

	/// <summary>
	/// Element types for this id come from the 22-name shape list in AddActionInfos.
	/// </summary>
	private IAction CreateOptimizeSelectedSizeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.view", 30);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_optimize_selected_size"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_optimize_selected_size" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$optimize_selected_size", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new OptimizeSelectedShapeSizesAction(initializer);
	}

	/// <summary>
	/// The four zoom factories use 10, 20, 30 and 40 in "$diagram.basic.zoom". Each passes a third
	/// number to its descriptor, and each is available only on the canvas.
	/// </summary>
	private IAction CreateZoomInAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.zoom", 10, 107);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_zoom_in"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_zoom_in" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$zoom_in", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new ZoomInAction(initializer);
	}

	private IAction CreateZoomOutAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.zoom", 20, 109);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_zoom_out"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_zoom_out" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$zoom_out", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new ZoomOutAction(initializer);
	}

	private IAction CreateActualSizeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.zoom", 30, 111);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_to_actual_size"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_to_actual_size" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$to_actual_size", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new ActualSizeAction(initializer);
	}

	private IAction CreateFitInWindowAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.zoom", 40, 106);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_fit_in_window"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_fit_in_window" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$fit_in_window", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new FitDiagramInWindowAction(initializer);
	}

	/// <summary>
	/// The only item in "$diagram.basic.update", backed by RebuildDiagramAction.
	/// </summary>
	private IAction CreateUpdateDiagramAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.update", 10);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_update_diagram"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_update_diagram" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$update_diagram", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new RebuildDiagramAction(initializer);
	}

	/// <summary>
	/// Available on the canvas and in the model tree, in "$edit". Its element types (Object, Note)
	/// come from the matching info in AddActionInfos.
	/// </summary>
	private IAction CreateDeleteFromViewAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$edit", 45, 46);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_delete_from_view"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_delete_from_view" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$delete_from_view", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		return new DeleteSelectedReferencesAction(initializer);
	}

	/// <summary>
	/// Registered in "$edit" for both the canvas and the model tree, with no third descriptor
	/// number.
	/// </summary>
	private IAction CreatePasteShortcutAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$edit", 35);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_paste_shortcut"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_paste_shortcut" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$paste_shortcut", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		return new PasteShortcutAction(initializer);
	}

	/// <summary>
	/// Uses "$source_navigation", a group id that AddActionGroups does not add. Its TOOLBAR16 image
	/// key is "menu_synchronize_model_view".
	/// </summary>
	private IAction CreateSelectInModelViewAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$source_navigation", 4);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_select_in_model_view"));
		uiDesc.SetUIResourceImage( ActionUIResource.TOOLBAR16, this.ResProvider.GetBitmap("menu_synchronize_model_view") );
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_select_in_model_view" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$select_element_in_model_view", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new ShowInModelExplorerAction(initializer);
	}

	/// <summary>
	/// Shares "$edit" and the number 50 with rename. It is available only on the canvas, through
	/// SelectAllNodesAction.
	/// </summary>
	private IAction CreateSelectAllAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$edit", 50, 131137);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_select_all"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_select_all" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$select_all", ActionKind.CLICK, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		return new SelectAllNodesAction(initializer);
	}

	/// <summary>
	/// A CREATE action in "$diagram.basic.create_other_diagram". Apart from the link-type actions,
	/// it is the only factory here that fills Subjects, listing "Project" and "Package".
	/// </summary>
	private IAction CreateAddNewDiagramAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.create_other_diagram", 60, 196676);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_add_new_diagram"));
		uiDesc.SetUIResourceImage( ActionUIResource.TOOLBAR16, this.ResProvider.GetBitmap("tp_project16") );
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_add_new_diagram" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$add_new_diagram", ActionKind.CREATE, uiDesc);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.Subjects.Add( "Project");
		initializer.Subjects.Add( "Package");
		return new AddNewDiagramAction(initializer);
	}

	/// <summary>
	/// Like rename, this uses no ActionKind. LinkTypeAction receives the string "aggregation" for
	/// this menu item.
	/// </summary>
	private IAction CreateAggregationLinkTypeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.link_type", 1);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_aggregation"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_aggregation" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$link_type.aggregation", uiDesc);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.Subjects.Add( "Association Link");
		return new LinkTypeAction(initializer, "aggregation");
	}

	/// <summary>
	/// The id says composition, but LinkTypeAction receives "aggregationByValue". That string, not
	/// the id, is the value handed to the action.
	/// </summary>
	private IAction CreateCompositionLinkTypeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.link_type", 2);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_composition"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_composition" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$link_type.composition", uiDesc);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.Subjects.Add( "Association Link");
		return new LinkTypeAction(initializer, "aggregationByValue");
	}

	/// <summary>
	/// Completes the link-type submenu at 3. It passes "association", the same word as its id
	/// suffix.
	/// </summary>
	private IAction CreateAssociationLinkTypeAction()
	{
		ActionUIDescriptor uiDesc = new ActionUIDescriptor("$diagram.basic.link_type", 3);
		uiDesc.SetUIResourceText( ActionUIResource.MENU, this.ResProvider.GetString("menu_text_association"));
		uiDesc.SetUIResourceText( ActionUIResource.DESCRIPTION, this.ResProvider.GetString("action_description_text_association" ));
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer("$link_type.association", uiDesc);
		initializer.UseAreas.Add( ActionUseArea.TREE_MODEL);
		initializer.UseAreas.Add( ActionUseArea.CANVAS);
		initializer.Subjects.Add( "Association Link");
		return new LinkTypeAction(initializer, "association");
	}
}
