/*
 * Registers everything the deployment diagram needs with the module manager: bitmaps for "Node"
 * and "Deployment Diagram", viewmaps that draw nodes and links, model metadata and per-link
 * performers, and the action and property providers. The host drives it through two paths. OnLoad
 * runs Startup and Install runs Setup, and each then hands the module to
 * ModuleManagerAccess.Manager.Load. The providers are therefore registered before the manager
 * loads the module. Setup registers only the action provider, while Startup registers all of them.
 */
using Elrevia.Together.DiagramDeployment.ModelPerformers;
using Elrevia.Together.DiagramDeployment.Viewmap;
using Elrevia.Together.DiagramDeployment.Properties;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.DiagramComponent.ModelPerformers;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramComponent;
using Elrevia.Together.OpenAPI3.Viewmap;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.DiagramDeployment
{
	public class DiagramModule : BaseModule, ITogetherPlugin
	{
		#region ITogetherPlugin Members

		public void OnLoad()
		{
			this.Startup();
			ModuleManagerAccess.Manager.Load( this );
		}

		public void OnUnload()
		{
		}

		#endregion

		/// <summary>
		/// The string passed to the base class is this module's identifier.
		/// </summary>
		public DiagramModule() : base("Module.Diagram.Deployment")
		{
		}

		#region ITogetherPlugin Members


		public void Install()
		{
			this.Setup();
			ModuleManagerAccess.Manager.Load( this );
		}

		#endregion

		public override void Setup()
		{
			registerExtensionProvider(
				"Module.ExtType.Action", 
				new DeploymentDiagramActions());
		}

		public override void Startup()
		{
			ResourceExtensionProvider resExtensionProvider = new ResourceExtensionProvider();
			registerExtensionProvider("Module.ExtType.Resource", resExtensionProvider);

			// Each resource key gets three bitmaps, one each for the Large, Small and Palette
			// sizes, named by resource identifier.
			resExtensionProvider.registerResource("Node", BitmapType.Large, "node32");
			resExtensionProvider.registerResource("Node", BitmapType.Small, "tb_node16");
			resExtensionProvider.registerResource("Node", BitmapType.Palette, "tran_node16");

			resExtensionProvider.registerResource("Deployment Diagram", BitmapType.Large, "deployment_diagram32");
			resExtensionProvider.registerResource("Deployment Diagram", BitmapType.Small, "deployment_diagram16");
			resExtensionProvider.registerResource("Deployment Diagram", BitmapType.Palette, "tran_deployment_diagram16");

			DiagramExtensionProvider diagramExtensionProvider = new DiagramExtensionProvider();
			registerExtensionProvider("Module.ExtType.Diagram", diagramExtensionProvider);
			// Each viewmap entry is an object array that ends with the viewmap and starts with the
			// element type name it serves.
			diagramExtensionProvider.addViewmap( new object[]{ "Node", new DeployNodeViewmap() } );
			diagramExtensionProvider.addViewmap( new object[]{ "Aggregates Link", new AggregatesLinkViewmap() } );
			// This entry adds "Deployment Diagram" as a middle item, and association links reuse
			// the aggregates link viewmap, which tells link kinds apart by their "@link" property.
			diagramExtensionProvider.addViewmap( new object[]{ "Association Link", "Deployment Diagram", new AggregatesLinkViewmap() } );

			ModelExtensionProvider modelExtensionProvider = new ModelExtensionProvider();
			registerExtensionProvider("Module.ExtType.Model", modelExtensionProvider);
			modelExtensionProvider.addMetaData( new DiagramDeploymentData() );
			modelExtensionProvider.addMetaData( new NodeData() );
			modelExtensionProvider.addMetaData( new ModelPerformers.ComponentData() );			
			modelExtensionProvider.addMetaData( new ObjectData() );
			modelExtensionProvider.addMetaData( new ModelPerformers.SupportsLinkData() );
			modelExtensionProvider.addMetaData( new AssociationLinkData() );
			modelExtensionProvider.addMetaData( new AggregationLinkData() );
			// Performers are keyed by category, link type and the element type at the link's end,
			// so association and dependency links between nodes each get create, link and paste
			// handling.
			modelExtensionProvider.addPerformer(PerformerCategory.CREATE,"Association Link","Node",new ModelPerformers.AssociationLinkCreatePerformer() );                    			
			modelExtensionProvider.addPerformer(PerformerCategory.CREATE,"Dependency Link","Node",new DependencyLinkCreatePerformer() );                    			
			modelExtensionProvider.addPerformer(PerformerCategory.LINK,"Dependency Link","Node",new DependencyLinkPerformer() );                    			
			modelExtensionProvider.addPerformer(PerformerCategory.LINK,"Association Link","Node",new AssociationLinkPerformer() );                    			
			modelExtensionProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,"Dependency Link","Node",new DependencyLinkPastePerformer() );                    			
			modelExtensionProvider.addPerformer(PerformerCategory.PASTE_ELEMENT,"Association Link","Node",new AssociationLinkPastePerformer() );                    			
			// PROPERTY registrations take an extra null argument before the link type, and the
			// association link property performer is registered for both "Node" and "Component"
			// ends.
			modelExtensionProvider.addPerformer(PerformerCategory.PROPERTY,null,"Association Link","Node",new AssociationLinkPropertyPerformer() );                    			
            modelExtensionProvider.addPerformer(PerformerCategory.PROPERTY,null,"Association Link","Component",new AssociationLinkPropertyPerformer() );
            
			// Startup registers the action provider here too, so it is present whether the module
			// came up through OnLoad or Install.
			registerExtensionProvider("Module.ExtType.Action", new DeploymentDiagramActions());
			registerExtensionProvider("Module.ExtType.Property", new DeploymentPropertyProvider() );
		}
	}
}
