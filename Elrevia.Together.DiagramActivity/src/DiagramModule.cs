using System;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramBasics.Sorting;
using Elrevia.Together.DiagramActivity.Viewmap;
using Elrevia.Together.DiagramActivity.ModelPerformers;

namespace Elrevia.Together.DiagramActivity
{
	///<summary>This class represents the module for the Diagram Activity module.</summary>
	public class DiagramModule : BaseModule, ITogetherPlugin{

		///<summary>Default constructor for the module. It uses the unique name for the module.</summary>
		public DiagramModule() : base("Module.Diagram.Activity") {}

		///<summary>
		/// OnLoad runs the module startup and then loads the module in the module manager.
		///</summary>
		public void OnLoad(){
			// Startup must run before the manager loads the module, so every provider registered
			// there already exists when the module becomes active.
			Startup();
			ModuleManagerAccess.Manager.Load(this);
		}

		///<summary>
		/// OnUnload gets called when the plugin is unloaded. Nothing needs to be released here.
		///</summary>
		public void OnUnload(){}
		
		///<summary>
		/// Install runs the module setup and then loads the module in the module manager.
		///</summary>
		public void Install(){
			// Install registers only the action provider through Setup; the resources, viewmaps,
			// model data and properties are added later by Startup in OnLoad.
			Setup();
			ModuleManagerAccess.Manager.Load(this);
		}

		///<summary>
		/// Registers the action extension provider of the module.
		///</summary>
		public override void Setup(){
			// Startup registers a second action provider of the same type, so one that sets up and
			// then starts the module carries two action providers.
			registerExtensionProvider("Module.ExtType.Action", new ActivityDiagramActionProvider());
		}

		///<summary>
		/// Startup registers the resources, viewmaps, element sorters, model meta data,
		/// actions and properties of the activity diagram.
		///</summary>
		public override void Startup(){
			//Create a new ResourceExtensionProvider
			ResourceExtensionProvider resourceExtensionProvider = new ResourceExtensionProvider();
			//Register this ResourceExtensionProvider to the Extension Provider List (integrate)
			registerExtensionProvider("Module.ExtType.Resource", resourceExtensionProvider);

			//add new resources for the activity diagram
			//The resource needs a unique ID, a bitmap type and a bitmap reference as parameter for registerResource function.
			resourceExtensionProvider.registerResource("Activity Diagram", BitmapType.LARGE, "activity_diagram32");
			// Each element key gets a large, a small and a mask bitmap; the mask resource names
			// carry the "tran_" prefix.
			resourceExtensionProvider.registerResource("Activity Diagram", BitmapType.SMALL, "activity_diagram16");
			resourceExtensionProvider.registerResource("Activity Diagram", BitmapType.MASK, "tran_activity_diagram16");

			// These keys must match the viewmap keys registered below, since both providers
			// identify an element by the same string.
			resourceExtensionProvider.registerResource("Activity", BitmapType.LARGE, "activity32");
			resourceExtensionProvider.registerResource("Activity", BitmapType.SMALL, "tb_activity16");
			resourceExtensionProvider.registerResource("Activity", BitmapType.MASK, "tran_activity16");

			resourceExtensionProvider.registerResource("Decision", BitmapType.LARGE, "decision32");
			resourceExtensionProvider.registerResource("Decision", BitmapType.SMALL, "tb_decision16");
			resourceExtensionProvider.registerResource("Decision", BitmapType.MASK, "tran_decision16");

			resourceExtensionProvider.registerResource("Signal Receipt", BitmapType.LARGE, "signal_receipt32");
			resourceExtensionProvider.registerResource("Signal Receipt", BitmapType.SMALL, "tb_signalreceipt16");
			resourceExtensionProvider.registerResource("Signal Receipt", BitmapType.MASK, "tran_signal_receipt16");

			resourceExtensionProvider.registerResource("Signal Sending", BitmapType.LARGE, "signal_send32");
			resourceExtensionProvider.registerResource("Signal Sending", BitmapType.SMALL, "tb_signalsend16");
			resourceExtensionProvider.registerResource("Signal Sending", BitmapType.MASK, "tran_signal_send16");

			resourceExtensionProvider.registerResource("Swimlane", BitmapType.LARGE, "swimlane32");
			resourceExtensionProvider.registerResource("Swimlane", BitmapType.SMALL, "tb_swimlane16");
			resourceExtensionProvider.registerResource("Swimlane", BitmapType.MASK, "tran_swimlane16");

			// Object Flow is a link, so it registers only a small bitmap and no large or mask
			// image.
			resourceExtensionProvider.registerResource("Object Flow", BitmapType.SMALL, "tb_objectflow_link16");

			//Registering the diagram extensions in the diagram extension provider. This way the new diagram type will be visible in the Together environment.
			DiagramExtensionProvider diagramExtensionProvider = new DiagramExtensionProvider();
			// The provider is registered before its viewmaps and sorters are added, so later
			// additions go to the same instance held by the module.
			registerExtensionProvider("Module.ExtType.Diagram", diagramExtensionProvider);

			//Registering the style or viewmaps. It allows the control over the layouts of the diagram elements.
			diagramExtensionProvider.addViewmap("Activity", new ActivityViewmap());
			// Each viewmap key repeats a resource key above; "Swimlane" here is spelled the same,
			// even though the class name capitalises Lane.
			diagramExtensionProvider.addViewmap("Decision", new DecisionViewmap());
			diagramExtensionProvider.addViewmap("Signal Receipt", new SignalReceiptViewmap());
			diagramExtensionProvider.addViewmap("Signal Sending", new SignalSendingViewmap());
			diagramExtensionProvider.addViewmap("Swimlane", new SwimLaneViewmap());
			diagramExtensionProvider.addViewmap("Object Flow", new ObjectFlowLinkViewmap());

			//Registering the element sorters. It allows the control of the position of the elements in the model browser.
			diagramExtensionProvider.addElementSorter("Activity", "Deferred Event", new ElementSorterByName());
			// Both sorters sort only children of an Activity, ordering its deferred events and
			// internal transitions by name in the model browser.
			diagramExtensionProvider.addElementSorter("Activity", "Internal Transition", new ElementSorterByName());

			// ---- Model part
			//Register meta data performers (for the model manipulation system, model performance)
			ModelExtensionProvider modelExtensionProvider = new ModelExtensionProvider();
			// Metadata is added after registration on the same provider instance, as for the
			// diagram provider.
			registerExtensionProvider("Module.ExtType.Model",modelExtensionProvider);
			// The diagram's own metadata comes first, followed by one entry for each node, link
			// and child element kind.
			modelExtensionProvider.addMetaData(new DiagramActivityData());
			modelExtensionProvider.addMetaData(new  ActivityData());
			modelExtensionProvider.addMetaData(new DecisionData());
			modelExtensionProvider.addMetaData(new SignalReceiptData());
			modelExtensionProvider.addMetaData(new SignalSendingData());
			modelExtensionProvider.addMetaData(new StartData());
			modelExtensionProvider.addMetaData(new EndData());
			modelExtensionProvider.addMetaData(new StateData());
			modelExtensionProvider.addMetaData(new HistoryData());
			modelExtensionProvider.addMetaData(new ForkJoinData());
			modelExtensionProvider.addMetaData(new SwimLaneData());
			modelExtensionProvider.addMetaData(new TransitionLinkData());
			modelExtensionProvider.addMetaData(new ObjectFlowLinkData());
			modelExtensionProvider.addMetaData(new InternalTransitionData());
			modelExtensionProvider.addMetaData(new DeferredEventData());
			// Start, End, State, History, ForkJoin and Object get metadata but no viewmap or icon
			// registered in this module.
			modelExtensionProvider.addMetaData(new ObjectData());

			//Register the Action Provider and the Property Provider
			registerExtensionProvider("Module.ExtType.Action", new ActivityDiagramActionProvider());
			// The property provider is registered last, once the model metadata its editors refer
			// to is in place.
			registerExtensionProvider("Module.ExtType.Property",  new Properties.ActivityPropertyProvider());
		}
	}
}
