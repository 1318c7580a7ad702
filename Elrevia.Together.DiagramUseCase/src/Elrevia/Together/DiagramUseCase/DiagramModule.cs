/*
 * Plugs the use case diagram into the tool by filling extension providers with icons, viewmaps, a
 * decorator, a child sorter, model metadata, performers, actions and properties, all keyed by
 * element type names such as "Actor" or "Use Case". OnLoad runs Startup and Install runs Setup,
 * and each then hands the module to the module manager. Every provider is registered first and
 * filled afterwards, but all of this happens before Manager.Load is called. The type name strings
 * must match across icons, viewmaps and metadata, so renaming one means renaming all of them.
 */
using System;
using System.Reflection;
using Elrevia.Together.DiagramBasics.Sorting;
using Elrevia.Together.DiagramBasics.Viewmap.Decorator;
using Elrevia.Together.DiagramUseCase.ModelPerformers;
using Elrevia.Together.DiagramUseCase.Properties;
using Elrevia.Together.DiagramUseCase.Viewmap;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramUseCase
{
    /// <summary>
    /// Acts both as a module for the module manager and as a plugin, through the OnLoad, OnUnload
    /// and Install entry points.
    /// </summary>
    public class DiagramModule : BaseModule, Elrevia.Together.OpenAPI3.Extensibility.ITogetherPlugin
    {

        /// <summary>
        /// Startup has to finish before Load so that the manager receives a module whose providers
        /// are already filled.
        /// </summary>
        public void OnLoad()
        {
            Startup();
            ModuleManagerAccess.Manager.Load(this);
        }
        /// <summary>
        /// Does nothing, so nothing registered in Startup is removed here.
        /// </summary>
        public void OnUnload()
        {
        }
        
        /// <summary>
        /// Runs Setup rather than Startup, so on install only the action provider is registered
        /// before Load.
        /// </summary>
        public void Install()
        {
            Setup();
            Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
        }

        public override void Setup() 
        {
            // Uses the same extension type key as the action registration at the end of Startup.
            registerExtensionProvider("Module.ExtType.Action", new UseCaseDiagramActionProvider());
        }
        
        public override void Startup() 
        {
            // register resources
            ResourceExtensionProvider resourceProvider =
                new ResourceExtensionProvider();
            registerExtensionProvider("Module.ExtType.Resource", resourceProvider);

            // Each node type gets three bitmap roles under its type name; for example "Actor" maps
            // to "actor32", "tb_actor16" and "tran_actor16".
            resourceProvider.registerResource("Actor", BitmapType.LARGE_ICON, "actor32");
            resourceProvider.registerResource("Actor", BitmapType.TOOLBAR_ICON, "tb_actor16");
            resourceProvider.registerResource("Actor", BitmapType.TRANSPARENT_ICON, "tran_actor16");

            resourceProvider.registerResource("Extension Point", BitmapType.LARGE_ICON, "extension_point32");
            resourceProvider.registerResource("Extension Point", BitmapType.TOOLBAR_ICON, "tb_extension_point16");
            resourceProvider.registerResource("Extension Point", BitmapType.TRANSPARENT_ICON, "tran_extension_point16");

            resourceProvider.registerResource("System Boundary", BitmapType.LARGE_ICON, "system_boundary32");
            resourceProvider.registerResource("System Boundary", BitmapType.TOOLBAR_ICON, "tb_system_boundary16");
            resourceProvider.registerResource("System Boundary", BitmapType.TRANSPARENT_ICON, "tran_system_boundary16");

            resourceProvider.registerResource("Use Case", BitmapType.LARGE_ICON, "usecase32");
            resourceProvider.registerResource("Use Case", BitmapType.TOOLBAR_ICON, "tb_usecase16");
            resourceProvider.registerResource("Use Case", BitmapType.TRANSPARENT_ICON, "tran_usecase16");

            resourceProvider.registerResource("Use Case Diagram", BitmapType.LARGE_ICON, "usecase_diagram32");
            resourceProvider.registerResource("Use Case Diagram", BitmapType.TOOLBAR_ICON, "usecase_diagram16");
            resourceProvider.registerResource("Use Case Diagram", BitmapType.TRANSPARENT_ICON, "tran_usecase_diagram16");

            // Link types get only a toolbar icon.
            resourceProvider.registerResource("Communicates Link", BitmapType.TOOLBAR_ICON, "tb_communicates_link16");
            resourceProvider.registerResource("Extends Link", BitmapType.TOOLBAR_ICON, "tb_extends_link16");
            resourceProvider.registerResource("Includes Link", BitmapType.TOOLBAR_ICON, "tb_includes_link16");
            resourceProvider.registerResource("Generalization Link", BitmapType.TOOLBAR_ICON, "tb_generalization_link16");

            // register viewmaps
            DiagramExtensionProvider diagramProvider=
                new DiagramExtensionProvider();
            registerExtensionProvider("Module.ExtType.Diagram", diagramProvider);
            
            diagramProvider.addViewmap("Actor", new ActorViewmap());
            diagramProvider.addViewmap("Use Case", new UseCaseViewmap());
            diagramProvider.addViewmap("Extension Point", new ExtensionPointViewmap());
            diagramProvider.addViewmap("System Boundary", new SystemBoundaryViewmap ());
            diagramProvider.addViewmap("Communicates Link", new CommunicatesLinkViewmap());
            // This overload limits the mapping to the "Use Case Diagram" context, so association
            // links drawn there look like communicates links.
            diagramProvider.addViewmap("Association Link", "Use Case Diagram", new CommunicatesLinkViewmap());
            diagramProvider.addViewmap("Extends Link", new ExtendsLinkViewmap());
            diagramProvider.addViewmap("Includes Link", new IncludesLinkViewmap());

            // Only "Use Case" shapes get the shortcut decorator, which places its icon on the
            // ellipse outline.
            diagramProvider.addDecorator("ShortcutIcon", "Use Case", new UseCaseShortcutDecorator());
            
            // Orders the "Extension Point" children of a "Use Case" by name.
            diagramProvider.addElementSorter("Use Case", "Extension Point", new ElementSorterByName());
            
            // register model performers
            ModelExtensionProvider modelProvider=
                new ModelExtensionProvider();
            registerExtensionProvider("Module.ExtType.Model", modelProvider);
            
            // Each metadata object describes one element or link type of this diagram, starting
            // with the diagram itself.
            modelProvider.addMetaData(new DiagramUseCaseData());
            modelProvider.addMetaData(new ActorData());
            modelProvider.addMetaData(new UseCaseData());
            modelProvider.addMetaData(new ExtensionPointData());
            modelProvider.addMetaData(new SystemBoundaryData());
            modelProvider.addMetaData(new CommunicatesLinkData());
            modelProvider.addMetaData(new ExtendsLinkData());
            modelProvider.addMetaData(new IncludesLinkData());
            modelProvider.addMetaData(new GeneralizationLinkData());

            // Runs when an "Extension Point" is created.
            modelProvider.addPerformer(PerformerCategory.CREATE, "Extension Point", new UseCaseNodeNamePerformer());

            modelProvider.addPerformer(PerformerCategory.CREATE, "Extends Link", new ExtendsLinkCreatePerformer());
            modelProvider.addPerformer(PerformerCategory.CREATE, "Includes Link", new IncludeLinkCreatePerformer());

            // The same property performer type is registered twice, once with "Actor" and once
            // with "Use Case" as the related type, with no property name.
            modelProvider.addPerformer(PerformerCategory.PROPERTY, null, "Association Link", "Actor", new AssociationLinkPropertyPerformer());
            modelProvider.addPerformer(PerformerCategory.PROPERTY, null, "Association Link", "Use Case", new AssociationLinkPropertyPerformer());
            // Handles "$abstract" as a boolean; UseCaseViewmap copies this same property onto the
            // shape.
            modelProvider.addPerformer(PerformerCategory.PROPERTY, "$abstract", "Use Case", new BooleanPropertyPerformer("$abstract"));


            // Handles pasting a "Generalization Link" together with "Actor".
            modelProvider.addPerformer(
                PerformerCategory.PASTE_ELEMENT,
                "Generalization Link",
                "Actor",
                new UseCasePasteLinkPerformer());


            // Startup registers a new action provider of the same type that Setup registers.
            registerExtensionProvider("Module.ExtType.Action", new UseCaseDiagramActionProvider());
            
            registerExtensionProvider(
                "Module.ExtType.Property",
                new UseCaseDiagramPropertyProvider());
        }

        /// <summary>
        /// Passes the module's identifier to BaseModule.
        /// </summary>
        public DiagramModule() : base("Module.Diagram.UseCase")
        {

        }
    }
}
