/*
 * Plugs the component diagram into the host as the module named "Module.Diagram.Component". OnLoad
 * runs Startup and Install runs Setup, and each then hands the module to the module manager's
 * Load. Startup creates resource, diagram, model, action and property extension providers and
 * registers each under its extension type key. It registers the resource, diagram and model
 * providers first and fills them afterwards. The filled entries map element names to images,
 * element names to viewmaps, and element and context names to metadata and to create, link, paste
 * and property performers.
 */
using Elrevia.Together.DiagramComponent.Actions;
using Elrevia.Together.DiagramComponent.ModelPerformers;
using Elrevia.Together.DiagramComponent.Properties;
using Elrevia.Together.DiagramComponent.Viewmap;
using Elrevia.Together.Kernel;
using Elrevia.Together.Model;
using Elrevia.Together.Model.ObjectModel;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramComponent {
    public class DiagramModule: BaseModule, Elrevia.Together.OpenAPI3.Extensibility.ITogetherPlugin {

	/// <summary>
	/// Startup runs before Load, so every provider is already registered when the manager takes the
	/// module.
	/// </summary>
	public void OnLoad() {
	    Startup();
	    ModuleManagerAccess.Manager.Load(this);
	}

	/// <summary>
	/// Leaves every provider that Startup registered in place.
	/// </summary>
	public void OnUnload() {
	}

	/////////////////////////////////////////////////////////////////////////////
	// METHOD: Install
	/////////////////////////////////////////////////////////////////////////////
	public void Install() {
	    // Setup registers only the action provider, while the OnLoad path runs the full Startup
	    // instead.
	    Setup();
	    ModuleManagerAccess.Manager.Load(this);
	    return;
	}

	/// <summary>
	/// Startup registers a second, separate instance under this same action key at its end.
	/// </summary>
	public override void Setup() {
	    registerExtensionProvider("Module.ExtType.Action",new ComponentDiagramActionProvider());
	}

	/// <summary>
	/// The name passed to BaseModule is the module's identity string.
	/// </summary>
	public DiagramModule(): base("Module.Diagram.Component") {}

	public override void Startup() {
	    // This single resource provider receives every image entry below, although it is
	    // registered before any entry is added.
	    ResourceExtensionProvider resourceProvider =
		new ResourceExtensionProvider();
	    registerExtensionProvider("Module.ExtType.Resource",
				    resourceProvider);

	    // Register a resource for our new diagram type
	    resourceProvider.registerResource("Component Diagram",
					      BitmapType.LARGE_GIF,
					      "component_diagram32");
	    resourceProvider.registerResource("Component Diagram",
					      BitmapType.SMALL_GIF,
					      ComponentDiagramSmallImages.CREATE_COMPONENT_DIAGRAM);
	    resourceProvider.registerResource("Component Diagram",
					      BitmapType.TEAR_OFF_GIF,
					      "tran_component_diagram16");

	    resourceProvider.registerResource("Component",
					      BitmapType.LARGE_GIF,
					      "component32");
	    // Each element name gets a large, a small and a tear-off GIF, and the small one comes from
	    // ComponentDiagramSmallImages. "Supports Link" is the exception and gets only a small
	    // image.
	    resourceProvider.registerResource("Component",
					      BitmapType.SMALL_GIF,
					      ComponentDiagramSmallImages.CREATE_COMPONENT);
	    resourceProvider.registerResource("Component",
					      BitmapType.TEAR_OFF_GIF,
					      "tran_component16");
	    // This overload takes a second key, "interface", so the component interface images are
	    // registered under two strings. They sit apart from the plain "Component" entries above.
	    resourceProvider.registerResource("Component","interface",
					      BitmapType.LARGE_GIF,
					      "interface32");
	    resourceProvider.registerResource("Component","interface",
					      BitmapType.SMALL_GIF,
					      ComponentDiagramSmallImages.CREATE_COMPONENT_INTERFACE);
	    resourceProvider.registerResource("Component","interface",
					      BitmapType.TEAR_OFF_GIF,
					      "tran_interface16");

	    // Register an image resource for our new diagram element type
	    resourceProvider.registerResource("Subsystem",
					      BitmapType.LARGE_GIF,
					      "subsystem32");
	    resourceProvider.registerResource("Subsystem",
					      BitmapType.SMALL_GIF,
					      ComponentDiagramSmallImages.CREATE_SUBSYSTEM);
	    resourceProvider.registerResource("Subsystem",
					      BitmapType.TEAR_OFF_GIF,
					      "tran_subsystem16");
	    // Only a small image is registered here, matching the link's single toolbox image key.
	    resourceProvider.registerResource("Supports Link",
					      BitmapType.SMALL_GIF,
					      ComponentDiagramSmallImages.CREATE_SUPPORTS_LINK);

	    // register a diagram extension provider ...

	    DiagramExtensionProvider diagramProvider =
		new DiagramExtensionProvider();
	    // Like the resource provider, the diagram provider is registered before its viewmaps are
	    // added.
	    registerExtensionProvider("Module.ExtType.Diagram",
				      diagramProvider);

	    // register our diagram view map for our new element types
	    diagramProvider.addViewmap("Component",
				       new ComponentViewmap());
	    // Viewmaps use the same element name strings as the image resources, so renaming an
	    // element means changing both places.
	    diagramProvider.addViewmap("Subsystem",
				       new SubsystemViewmap());
	    diagramProvider.addViewmap("Supports Link",
				       new SupportsLinkViewmap());


	    // register a model extension provider ...
	    ModelExtensionProvider modelProvider =
		new ModelExtensionProvider();
	    // The model provider is also registered first and then receives its metadata and
	    // performers.
	    registerExtensionProvider("Module.ExtType.Model",
				      modelProvider);

	    // add the metadata for our new diagram element types	    
	    modelProvider.addMetaData(new DiagramComponentData());
	    // Four metadata objects are added: the diagram itself, then Component, Subsystem and
	    // Supports Link.
	    modelProvider.addMetaData(new ComponentData());
	    modelProvider.addMetaData(new SubsystemData());
	    modelProvider.addMetaData(new SupportsLinkData());
	    
	    // Register a performer for our new element type
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Component",
				       "Category_Node",
				       new ComponentCreatePerformer());
	    // The same performer type creates a Component in the node category and in the diagram
	    // category, and creates an Object inside a Component. Each registration gets its own
	    // instance.
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Component",
				       "Category_Diagram",
				       new ComponentCreatePerformer());
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Object",
				       "Component",
				       new ComponentCreatePerformer());	    
	    // Association links get create, link and paste performers, each for both the Object and
	    // the Component context.
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Association Link",
				       "Object",
				       new AssociationLinkCreatePerformer());	    
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Association Link",
				       "Component",
				       new AssociationLinkCreatePerformer());
	    // Dependency links get create and link performers for the Component, Subsystem and Object
	    // contexts, and paste performers for Component and Subsystem only.
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Dependency Link",
				       "Component",
				       new DependencyLinkCreatePerformer());
	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Dependency Link",
				       "Subsystem",
				       new DependencyLinkCreatePerformer());
 	    modelProvider.addPerformer(PerformerCategory.CREATE, 
				       "Dependency Link",
				       "Object",
				       new DependencyLinkCreatePerformer());	    
	    modelProvider.addPerformer(PerformerCategory.LINK,
				       "Association Link",
				       "Object",
				       new AssociationLinkPerformer());
	    modelProvider.addPerformer(PerformerCategory.LINK,
				       "Association Link",
				       "Component",
				       new AssociationLinkPerformer());
	    modelProvider.addPerformer(PerformerCategory.LINK,
				       "Dependency Link",
				       "Component",
				       new DependencyLinkPerformer());
	    modelProvider.addPerformer(PerformerCategory.LINK,
				       "Dependency Link",
				       "Subsystem",
				       new DependencyLinkPerformer());
	    modelProvider.addPerformer(PerformerCategory.LINK,
				       "Dependency Link",
				       "Object",
				       new DependencyLinkPerformer());

	    // Register paste performers
	    modelProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,
				       "Association Link",
				       "Object",
				       new AssociationLinkPastePerformer());
	    modelProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,
				       "Association Link",
				       "Component",
				       new AssociationLinkPastePerformer());
	    modelProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,
				       "Dependency Link",
				       "Component",
				       new DependencyLinkPastePerformer());
	    modelProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,
				       "Dependency Link",
				       "Subsystem",
				       new DependencyLinkPastePerformer());
	    // This entry passes null as the second argument, where the stereotype entry below passes
	    // "@stereotype". The performer is then keyed only by "Dependency Link".
	    modelProvider.addPerformer(PerformerCategory.PROPERTY,
				       null,
				       "Dependency Link",
				       new DependencyLinkPropertyPerformer());
	    // The "@stereotype" string is given both as the registration key and to the performer's
	    // constructor, so the two must be changed together.
	    modelProvider.addPerformer(PerformerCategory.PROPERTY,
				       "@stereotype",
				       "Component",
				       new ComponentStereotypePropertyPerformer("@stereotype"));
	    // This repeats Setup's registration, so the OnLoad path, which never calls Setup, still
	    // registers an action provider.
	    registerExtensionProvider("Module.ExtType.Action",new ComponentDiagramActionProvider());
	    registerExtensionProvider(
		"Module.ExtType.Property",
		new ComponentPropertyProvider());
	}

    }

}
