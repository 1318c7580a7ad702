/*
 * Registers the Component Diagram's own create actions and binds the shared edit, view and
 * navigation commands to this diagram's metaclasses. The constructor builds five actions. Each is
 * made from a default UI descriptor, an optional toolbar descriptor and an ActionInitializer that
 * lists the use areas, the owning diagram and the subject metaclasses it accepts. It then adds
 * ActionInfo entries that attach command ids such as "$cut" or "$hide" to the static metaclass
 * arrays. Several arrays are one instance under two names, so editing one changes every command
 * that uses the other.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

class ComponentDiagramActionProvider : BaseActionExtensionProvider
{
	/// <summary>
	/// Metaclass list for "$cut"; c_arrLinksContainers is this same array object, so "$copy" always
	/// gets the same set.
	/// </summary>
	static string[] c_MenuGroup_Edit_Container = { "Subsystem", "Component", "Component Diagram" };
	static string[] c_arrLinksContainers = c_MenuGroup_Edit_Container;
	/// <summary>
	/// Same contents as c_MenuGroup_Edit_Container but a separate array, so the "$paste" list can
	/// change on its own.
	/// </summary>
	static string[] c_arrPasteContainers = { "Subsystem", "Component", "Component Diagram" };
	/// <summary>
	/// Shapes only, with neither the diagram nor Supports Link; used for "$delete_from_view" and,
	/// through the c_arrShortcutContainers alias, for "$add_as_shortcut".
	/// </summary>
	static string[] m_MenuGroup_Edit_ContainerList = { "Subsystem", "Component" };
	/// <summary>
	/// Widest list, adding Supports Link and the diagram; shared by "$delete",
	/// "$select_element_in_model_view", "$hide" and "$show_hide" through the aliases below.
	/// </summary>
	static string[] m_MenuGroup_Edit_ContainerListExtended = { "Subsystem", "Component", "Supports Link", "Component Diagram" };
	static string[] c_arrDCreatesList = { "Component Diagram" };
	static string[] c_arrShortcutContainers = m_MenuGroup_Edit_ContainerList;
	static string[] _MenuGroup_Edit_ContainerListExtended = m_MenuGroup_Edit_ContainerListExtended;
	static string[] c_arrSelectInModelView = m_MenuGroup_Edit_ContainerListExtended;
	static string[] m_arrShow_OpenDiagram = { "Component Diagram" };
	/// <summary>
	/// List for "$show_elements_on_diagram": the two shape metaclasses and Supports Link, without
	/// the diagram itself.
	/// </summary>
	static string[] LinkMetaclasses = { "Subsystem", "Component", "Supports Link" };
	static string[] c_arrShowHide = m_MenuGroup_Edit_ContainerListExtended;
	static string[] c_MenuGroup_Edit_RenameList = { "Subsystem", "Component", "Component Diagram" };

	/// <summary>
	/// Passes the diagram type name to the base provider, then registers the actions before the
	/// ActionInfo entries, both through the base Add methods.
	/// </summary>
	public ComponentDiagramActionProvider() : base("Component Diagram")
	{
		_InitializeActions();

		_InitializeActionInfos(); 
	}

	/// <summary>
	/// The descriptor given to the initializer is the default, with CaptionOriginal and medium and
	/// small icons; SetUIDescriptor replaces it for the Toolbar area with a CaptionConstructive
	/// descriptor. A plain BaseCreateNodeAction is returned, so only the subject list limits it:
	/// the diagram or a Subsystem, but not a Component.
	/// </summary>
	IAction _CreateSubsystemAction()
	{
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descr = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
				"$diagram.basic.create_new", 310);
 
		descr.SetUIResourceText(ActionUIResource.CaptionOriginal, ResProvider.GetString("text_create_subsystem"));
		descr.SetUIResourceImage(ActionUIResource.ImageMedium, ResProvider.GetBitmap("tb_subsystem16"));
		descr.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_subsystem16"));
		descr.SetUIResourceText(ActionUIResource.StatusBarDescription, ResProvider.GetString("action_description_create_subsystem"));
 
 
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor toolbarDesc = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
				"$create", 10);
		toolbarDesc.SetUIResourceText(ActionUIResource.CaptionConstructive, ResProvider.GetString("tb_text_create_subsystem"));
		toolbarDesc.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_subsystem16"));
		toolbarDesc.SetUIResourceText(ActionUIResource.StatusBarDescription,
				ResProvider.GetString("action_description_create_subsystem"));
		Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
				"$create_subsystem", ActionKind.ActionApplication, descr);
		initializer.SetUIDescriptor(ActionUseArea.Toolbar, toolbarDesc);
		initializer.UseAreas.Add(ActionUseArea.Menu);
		initializer.UseAreas.Add(ActionUseArea.ShortcutMenu);
		initializer.UseAreas.Add(ActionUseArea.Toolbar);
		initializer.Diagrams.Add("Component Diagram");
		initializer.Subjects.Add("Component Diagram");
		initializer.Subjects.Add("Subsystem");
		return new BaseCreateNodeAction(initializer, "Subsystem");
	}
	
	/// <summary>
	/// Same pattern as the Subsystem action, but Component is also a subject.
	/// ComponentCreateNodeAction additionally disables the action when the subject is a component
	/// interface.
	/// </summary>
	IAction _CreateComponentAction()
	{
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descr = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
			"$diagram.basic.create_new", 320);
		descr.SetUIResourceText(ActionUIResource.CaptionOriginal, ResProvider.GetString("text_create_component"));
		descr.SetUIResourceImage(ActionUIResource.ImageMedium, ResProvider.GetBitmap("tb_component16"));
		descr.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_component16"));
		descr.SetUIResourceText(ActionUIResource.StatusBarDescription,
				ResProvider.GetString("action_description_create_component"));

 
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor toolbarDesc = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
				"$create", 15);
		toolbarDesc.SetUIResourceText(ActionUIResource.CaptionConstructive, ResProvider.GetString("tb_text_create_component"));
		toolbarDesc.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_component16"));
		toolbarDesc.SetUIResourceText(ActionUIResource.StatusBarDescription,
				ResProvider.GetString("action_description_create_component"));
		Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
				"$create_component", ActionKind.ActionApplication, descr);
		initializer.SetUIDescriptor(ActionUseArea.Toolbar, toolbarDesc);
		initializer.UseAreas.Add(ActionUseArea.Toolbar);
		initializer.UseAreas.Add(ActionUseArea.Menu);
		initializer.UseAreas.Add(ActionUseArea.ShortcutMenu);
		initializer.Diagrams.Add("Component Diagram");
		initializer.Subjects.Add("Component Diagram");
		initializer.Subjects.Add("Component");
		initializer.Subjects.Add("Subsystem");
		return new ComponentCreateNodeAction(initializer, "Component");
	}

	/// <summary>
	/// Also creates the metaclass "Component": InterfaceCreateNodeAction adds stereotype
	/// "interface" on Apply and inherits the same filter, so no interface can be created inside a
	/// component interface.
	/// </summary>
	IAction _CreateComponentInterfaceAction()
	{
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor descr = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
			"$diagram.basic.create_new", 325);
		descr.SetUIResourceText(ActionUIResource.CaptionOriginal, ResProvider.GetString("text_create_interface"));
		descr.SetUIResourceImage(ActionUIResource.ImageMedium, ResProvider.GetBitmap("tb_component_interface16"));
		descr.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_component_interface16"));
		descr.SetUIResourceText(ActionUIResource.StatusBarDescription,
				ResProvider.GetString("action_description_create_interface"));
 
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor toolbarDesc = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
				"$create", 20);
		toolbarDesc.SetUIResourceText(ActionUIResource.CaptionConstructive, ResProvider.GetString("tb_text_create_interface"));
		toolbarDesc.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_component_interface16"));
		toolbarDesc.SetUIResourceText(ActionUIResource.StatusBarDescription, ResProvider
				.GetString("action_description_create_interface"));
		Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
				"$create_component_interface", ActionKind.ActionApplication, descr);
		initializer.SetUIDescriptor((ActionUseArea.Toolbar), toolbarDesc);
		initializer.UseAreas.Add((ActionUseArea.Toolbar));
		initializer.UseAreas.Add((ActionUseArea.Menu));
		initializer.UseAreas.Add((ActionUseArea.ShortcutMenu));
		initializer.Diagrams.Add(("Component Diagram"));
		initializer.Subjects.Add(("Component Diagram"));
		initializer.Subjects.Add(("Component"));
		initializer.Subjects.Add(("Subsystem"));
		return new InterfaceCreateNodeAction(initializer);
	}

	/// <summary>
	/// Appears only in the DiagramCreatorMenu area and applies to Package or Project subjects.
	/// Unlike the node actions, no Diagrams entry is added, and this initializer constructor takes
	/// no ActionKind.
	/// </summary>
	IAction _CreateOtherDiagramAction()
	{
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor createNewOtherDiagramDescr = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
				"$diagram.basic.create_other_diagram", 56);
		createNewOtherDiagramDescr.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("component_diagram16"));
		createNewOtherDiagramDescr.SetUIResourceImage(ActionUIResource.Image, ResProvider.GetBitmap("component_diagram32"));
		createNewOtherDiagramDescr.SetUIResourceText(ActionUIResource.CaptionAuxiliary, ResProvider.GetString("label_create_component_diagram"));
		createNewOtherDiagramDescr.SetUIResourceText(ActionUIResource.StatusBarDescription,
				ResProvider.GetString("action_description_create_component_diagram"));
		Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
				"$create_component_diagram", createNewOtherDiagramDescr);
		initializer.UseAreas.Add(ActionUseArea.DiagramCreatorMenu);
		initializer.Subjects.Add("Package");
		initializer.Subjects.Add("Project");
		return new BaseCreateDiagramAction(initializer, "Component Diagram");
	}
	
	/// <summary>
	/// Toolbar-only link action whose single descriptor is the toolbar one, passed straight to the
	/// initializer with kind ActionConstructiveCreateLink; SupportsLinkCreateAction creates a
	/// "Dependency Link" tagged with stereotype "supports".
	/// </summary>
	IAction _CreateSupportLinkAction()
	{
		Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor toolbarDesc = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor("$create", 35);
		toolbarDesc.SetUIResourceText(ActionUIResource.CaptionConstructive, ResProvider.GetString("tb_text_create_supports_links"));
		toolbarDesc.SetUIResourceImage(ActionUIResource.ImageSmall, ResProvider.GetBitmap("tb_supports_link16"));
		toolbarDesc.SetUIResourceText(ActionUIResource.StatusBarDescription, ResProvider.GetString("action_description_create_supports_links"));
		Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer("$create_supports_link",  ActionKind.ActionConstructiveCreateLink, toolbarDesc);
		initializer.UseAreas.Add(ActionUseArea.Toolbar);
		initializer.Diagrams.Add("Component Diagram");
		return new SupportsLinkCreateAction(initializer);
	}
	/// <summary>
	/// Each _Create method builds a new action object on every call, so these run once per provider
	/// instance.
	/// </summary>
	void _InitializeActions()
	{
		base.AddAction(_CreateSubsystemAction()); 
		base.AddAction(_CreateComponentAction()); 
		base.AddAction(_CreateComponentInterfaceAction()); 
		base.AddAction(_CreateOtherDiagramAction()); 
		base.AddAction(_CreateSupportLinkAction()); 
	}

	/// <summary>
	/// Supports Link gets delete, hide, show/hide, model-view selection and show-elements through
	/// the arrays used here, but not cut, copy, paste or rename. "$paste_shortcut",
	/// "$update_diagram" and "$select_all" are tied to "Component Diagram" alone.
	/// </summary>
	void _InitializeActionInfos()
	{
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$cut", c_MenuGroup_Edit_Container, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$copy", c_arrLinksContainers, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$paste", c_arrPasteContainers, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$delete", m_MenuGroup_Edit_ContainerListExtended, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$delete_from_view", m_MenuGroup_Edit_ContainerList, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$add_newitem", c_arrDCreatesList, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$paste_shortcut", "Component Diagram"));
		// "$create_note" passes "Component Diagram" in both positions, while "$create_note_link"
		// passes null first and the diagram second.
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_note", "Component Diagram", "Component Diagram"));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_note_link", null, "Component Diagram"));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$add_as_shortcut", c_arrShortcutContainers, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$open_diagram", m_arrShow_OpenDiagram, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$show_elements_on_diagram", LinkMetaclasses, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$rename_element", c_MenuGroup_Edit_RenameList, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$update_diagram", "Component Diagram"));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$select_element_in_model_view", c_arrSelectInModelView, null));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$select_all", "Component Diagram"));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$hide", _MenuGroup_Edit_ContainerListExtended));
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$show_hide", c_arrShowHide));

		// "$create_dependency_link" is the only entry built from a UIDescriptorInfo, which puts it
		// in the Toolbar area of "Component Diagram" with the Toolbar_Alone_NO_Border descriptor
		// type.
		Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo uiInfo = new Elrevia.Together.OpenAPI3.Actions.UIDescriptorInfo(
			DescriptorInfoType.Toolbar_Alone_NO_Border, ActionUseArea.Toolbar,
			"Component Diagram", 40);
		base.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_dependency_link", uiInfo));
	} 
}
