/*
 * Registers the interaction-diagram module with the host's module manager and fills it with
 * extension providers. OnLoad runs Startup, which creates a resource, a diagram and a model
 * extension provider and registers each on this module. It then fills them with mappings from
 * element type names, and sometimes diagram and view names, to icons, viewmaps, layouts, updaters,
 * tool factories and performers. Install runs only Setup, which registers just the action
 * provider. Both entry points register providers before calling Manager.Load, so the module is
 * handed over with its providers attached. The private nested factories at the end build a new
 * tool object on each createTool call.
 */
using System;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.DiagramInteraction.ModelPerformers;

namespace Elrevia.Together.DiagramInteraction
{
    /// <summary>
    /// Module entry point that is both a BaseModule (holding extension providers) and an
    /// ITogetherPlugin (receiving load, unload and install calls from the host).
    /// </summary>
    public class DiagramModule : BaseModule, ITogetherPlugin
    {
        /// <summary>
        /// Passes the fixed module identifier string to BaseModule; no other state is set up until
        /// Startup or Setup runs.
        /// </summary>
        public DiagramModule()
            : base("Module.Diagram.Interaction")
        {
        }

        /// <summary>
        /// Load path: runs the full Startup registration, then hands this module to the shared
        /// module manager. Setup is not called on this path.
        /// </summary>
        public void OnLoad()
        {
            // Must come before Manager.Load so that every provider is already registered when the
            // manager receives the module.
            Startup();
            ModuleManagerAccess.Manager.Load((IModule)this);
        }

        /// <summary>
        /// Empty: no providers or registrations are removed here.
        /// </summary>
        public void OnUnload()
        {
        }

        /// <summary>
        /// Install path: runs Setup instead of Startup, so only the action provider is registered
        /// before the module is loaded. Resources, diagram parts and model performers are not
        /// registered on this path.
        /// </summary>
        public void Install()
        {
            Setup();
            ModuleManagerAccess.Manager.Load((IModule)this);
        }

        /// <summary>
        /// Registers a fresh InteractionDiagramActionProvider under the action extension type.
        /// Startup registers its own instance under the same key, and how a second registration
        /// under one key is handled is left to registerExtensionProvider.
        /// </summary>
        public override void Setup()
        {
            registerExtensionProvider("Module.ExtType.Action", (IExtensionProvider)new InteractionDiagramActionProvider());
        }

        /// <summary>
        /// Builds and registers every provider for the module. Each provider is registered first
        /// and filled afterwards through the kept local reference, so the later add and register
        /// calls change the same instance the module holds. Keys are plain strings and must match
        /// the element, diagram and property names used elsewhere in the model.
        /// </summary>
        public override void Startup()
        {
            // Resource provider mapping element types to bitmap resource names, with one entry per
            // BitmapType size.
            ResourceExtensionProvider extProviderResource = new ResourceExtensionProvider();
            this.registerExtensionProvider("Module.ExtType.Resource", (IExtensionProvider)extProviderResource);
            // This overload takes a second key, "actor", besides the element type "Object". The
            // same key pair gets three entries, one each for LARGE, SMALL and TRANSPARENT.
            extProviderResource.registerResource("Object", "actor", BitmapType.LARGE, "actor32");
            extProviderResource.registerResource("Object", "actor", BitmapType.SMALL, "tb_actor16");
            extProviderResource.registerResource("Object", "actor", BitmapType.TRANSPARENT, "tran_actor16");
            // Activation is keyed by element type alone, again with all three bitmap variants.
            extProviderResource.registerResource("Activation", BitmapType.LARGE, "activation32");
            extProviderResource.registerResource("Activation", BitmapType.SMALL, "tb_activation16");
            extProviderResource.registerResource("Activation", BitmapType.TRANSPARENT, "tran_activation16");
            // In this overload the three middle keys are null and the fifth argument separates the
            // Collaboration and Sequence variants of "Interaction Diagram". Each variant therefore
            // gets its own set of three icons.
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Collaboration", BitmapType.LARGE, "collaboration_diagram32");
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Collaboration", BitmapType.SMALL, "collaboration_diagram16");
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Collaboration", BitmapType.TRANSPARENT, "tran_collaboration_diagram16");
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Sequence", BitmapType.LARGE, "sequence_diagram32");
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Sequence", BitmapType.SMALL, "sequence_diagram16");
            extProviderResource.registerResource("Interaction Diagram", (string)null, (string)null, (string)null, "Sequence", BitmapType.TRANSPARENT, "tran_sequence_diagram16");
            // The three link types and Conditional Block get only a SMALL bitmap; no LARGE or
            // TRANSPARENT entry is registered for them here.
            extProviderResource.registerResource("Message Link", BitmapType.SMALL, "tb_message_link16");
            extProviderResource.registerResource("Collaboration Link", BitmapType.SMALL, "tb_link_collaboration16");
            extProviderResource.registerResource("Return Link", BitmapType.SMALL, "tb_return_link16");
            extProviderResource.registerResource("Conditional Block", BitmapType.SMALL, "tb_statement_block16");
            // Diagram provider: decides how elements are drawn, laid out, kept in place and edited
            // with tools on interaction diagrams.
            DiagramExtensionProvider extProviderDiagram = new DiagramExtensionProvider();
            this.registerExtensionProvider("Module.ExtType.Diagram", (IExtensionProvider)extProviderDiagram);
            // A layout factory is registered only for the Sequence variant of Interaction Diagram.
            // No Collaboration layout is added here.
            extProviderDiagram.addLayoutFactory((object)"Interaction Diagram", (object)"Sequence", (object)new Layout.SequenceLayoutFactory());
            // The Object viewmap is keyed together with "Interaction Diagram", so it is tied to
            // objects on that diagram type. The viewmaps that follow are keyed by element type
            // only.
            extProviderDiagram.addViewmap((object)"Object", (object)"Interaction Diagram", (object)new Viewmap.InteractionObjectViewmap());
            extProviderDiagram.addViewmap((object)"Message Link", (object)new Viewmap.MessageLinkViewmap());
            extProviderDiagram.addViewmap((object)"Collaboration Link", (object)new Viewmap.CollaborationLinkViewmap());
            extProviderDiagram.addViewmap((object)"Activation", (object)new Viewmap.ActivationViewmap());
            extProviderDiagram.addViewmap((object)"Conditional Block", (object)new Viewmap.StatementViewmap());
            extProviderDiagram.addViewmap((object)"Return Link", (object)new Viewmap.ReturnLinkViewmap());
            // MessagePositionUpdater is attached to the diagram type as a whole. The two link
            // updaters below are attached to Message Link and Return Link only.
            extProviderDiagram.addDiagramUpdater((object)"Interaction Diagram", (object)new MessagePositionUpdater());
            extProviderDiagram.addLinkUpdater((object)"Message Link", (object)new InFrontLinkUpdater());
            extProviderDiagram.addLinkUpdater((object)"Return Link", (object)new RootInFrontLinkUpdater());
            // Tool factories are keyed by tool action, element type, diagram type and optionally
            // view type. Create_Link passes a null element type, so it is not bound to a
            // particular link type.
            extProviderDiagram.addToolFactory((object)"Create_Link", (object)null, (object)"Interaction Diagram", (IToolFactory)new DiagramModule.InteractionCreateLinkToolFactory());
            // Message dragging is registered only for the Sequence view, while message routing on
            // the next line carries no view key.
            extProviderDiagram.addToolFactory((object)"Move_Link", (object)"Message Link", (object)"Interaction Diagram", (object)"Sequence", (IToolFactory)new DiagramModule.MessageDragToolFactory());
            extProviderDiagram.addToolFactory((object)"Route_Link", (object)"Message Link", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.MessageRouteLinkToolFactory());
            // Route_Link has three factories that differ only by link type: Message Link, Return
            // Link and Collaboration Link.
            extProviderDiagram.addToolFactory((object)"Route_Link", (object)"Return Link", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.ReturnLinkRouteLinkToolFactory());
            extProviderDiagram.addToolFactory((object)"Route_Link", (object)"Collaboration Link", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.CollaborationLinkRouteLinkToolFactory());
            // Move_Node is registered for both Activation and Conditional Block, each with its own
            // drag tool. Only Conditional Block also has a Create_Node factory.
            extProviderDiagram.addToolFactory((object)"Move_Node", (object)"Activation", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.ActivationDragToolFactory());
            extProviderDiagram.addToolFactory((object)"Create_Node", (object)"Conditional Block", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.StatementCreateToolFactory());
            extProviderDiagram.addToolFactory((object)"Move_Node", (object)"Conditional Block", (object)"Interaction Diagram", (IToolFactory)new DiagramModule.StatementDragToolFactory());
            // Model provider: holds metadata for the seven element kinds below and the performers
            // that run model operations by category and key.
            ModelExtensionProvider extProviderModel = new ModelExtensionProvider();
            this.registerExtensionProvider("Module.ExtType.Model", (IExtensionProvider)extProviderModel);
            extProviderModel.addMetaData((MetaData)new ModelPerformers.DiagramInteractionData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.InteractionObjectData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.ActivationData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.StatementBlockData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.MessageLinkData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.CollaborationLinkData());
            extProviderModel.addMetaData((MetaData)new ModelPerformers.ReturnLinkData());
            // CREATE keys are the created type followed by its container or source. Interaction
            // diagrams can be created under Package or Project, with a separate performer instance
            // for each.
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Interaction Diagram", (object)"Package", (IPerformer)new InteractionCreateRefCollectionPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Interaction Diagram", (object)"Project", (IPerformer)new InteractionCreateRefCollectionPerformer());
            // Message Link and Collaboration Link created from an Object share the
            // ObjectCreateLinkPerformer class. A Message Link started from an Activation or a
            // Conditional Block uses a different performer.
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Message Link", (object)"Object", (IPerformer)new ObjectCreateLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Collaboration Link", (object)"Object", (IPerformer)new ObjectCreateLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Message Link", (object)"Activation", (IPerformer)new ActivationCreateMessagePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Message Link", (IPerformer)new MessageLinkCreateDependencyLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Return Link", (object)"Activation", (IPerformer)new ActivationCreateReturnLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Message Link", (object)"Conditional Block", (IPerformer)new StatementCreateMessagePerformer());
            // Conditional Block can be created inside an Activation or inside another Conditional
            // Block, so blocks can nest. Both cases use StatementCreatePerformer.
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Conditional Block", (object)"Activation", (IPerformer)new StatementCreatePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Conditional Block", (object)"Conditional Block", (IPerformer)new StatementCreatePerformer());
            // DELETE performers are keyed by element type alone, one for each of the six
            // interaction element kinds.
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Object", (IPerformer)new ObjectDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Activation", (IPerformer)new ActivationDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Conditional Block", (IPerformer)new StatementDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Collaboration Link", (IPerformer)new CollaborationLinkDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Message Link", (IPerformer)new MessageDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.DELETE, (object)"Return Link", (IPerformer)new ReturnLinkDeletePerformer());
            // Reference deletion, reference collection and reference creation are all tied to the
            // Interaction Diagram type.
            extProviderModel.addPerformer((object)PerformerCategory.DELETE_REFERENCE, (object)"Interaction Diagram", (IPerformer)new CheatingReferenceDeletePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.REF_COLLECTION, (object)"Interaction Diagram", (IPerformer)new InteractionRefCollectionPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.CREATE_REFERENCE, (object)"Object", (object)null, (object)"Interaction Diagram", (IPerformer)new ObjectReferenceCreatePerformer());
            // Same key layout as the Object-specific entry above, but with the element type and
            // second key left null.
            extProviderModel.addPerformer((object)PerformerCategory.CREATE_REFERENCE, (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionReferenceCreatePerformer());
            // Paste is handled per element for objects, collaboration links and message links, and
            // once for the whole diagram on the following PASTE line.
            extProviderModel.addPerformer((object)PerformerCategory.PASTE_ELEMENT, (object)"Object", (IPerformer)new PasteObjectPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PASTE_ELEMENT, (object)"Collaboration Link", (IPerformer)new PasteCollaborationLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PASTE_ELEMENT, (object)"Message Link", (IPerformer)new PasteMessageLinkPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PASTE, (object)"Interaction Diagram", (IPerformer)new InteractionPastePerformer());
            // For each REFERENCE_PROPERTY entry, the property name is both the first key and the
            // constructor argument, and each line keeps the two equal. The two colour properties
            // use InteractionColorPropertyPerformer, the message numbering properties use
            // MessageRefPropertyPerformer, and the rest use InteractionRefPropertyPerformer.
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"UserSize", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionRefPropertyPerformer("UserSize"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"background_color", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionColorPropertyPerformer("background_color"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"foreground_color", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionColorPropertyPerformer("foreground_color"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"bounds", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionRefPropertyPerformer("bounds"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"3Dlook", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionRefPropertyPerformer("3Dlook"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"$hidden", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionRefPropertyPerformer("$hidden"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"LinkPoints", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new InteractionRefPropertyPerformer("LinkPoints"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"SequenceNumber", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new MessageRefPropertyPerformer("SequenceNumber"));
            extProviderModel.addPerformer((object)PerformerCategory.REFERENCE_PROPERTY, (object)"ChainNumber", (object)null, (object)null, (object)"Interaction Diagram", (IPerformer)new MessageRefPropertyPerformer("ChainNumber"));
            // DMChildEntitiesPerformer reports child entities for Message Link only.
            extProviderModel.addPerformer((object)PerformerCategory.CHILD_ENTITIES, (object)"Message Link", (IPerformer)new DMChildEntitiesPerformer());
            // A Message Link PROPERTY entry with a null property name sits beside the named
            // entries for Creation, Destruction, ReturnArrow and NonatomicDelivery.
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)null, (object)"Message Link", (IPerformer)new MessagePropertyPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"Creation", (object)"Message Link", (IPerformer)new MessageCreationPropertyPerformer("Creation"));
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"Destruction", (object)"Message Link", (IPerformer)new MessageDestructionPropertyPerformer("Destruction"));
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"ReturnArrow", (object)"Message Link", (IPerformer)new MessageReturnPropertyPerformer("ReturnArrow"));
            // BooleanPropertyPerformer is reused by class for NonatomicDelivery and the three
            // $-prefixed Object flags. Each gets its own instance built with its own property
            // name.
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"NonatomicDelivery", (object)"Message Link", (IPerformer)new BooleanPropertyPerformer("NonatomicDelivery"));
            // StatementExpression is the only property performer registered for Conditional Block.
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"StatementExpression", (object)"Conditional Block", (IPerformer)new StatementPropertyPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"$active", (object)"Object", (IPerformer)new BooleanPropertyPerformer("$active"));
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"$multiple_instance", (object)"Object", (IPerformer)new BooleanPropertyPerformer("$multiple_instance"));
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)"$concurrent", (object)"Object", (IPerformer)new BooleanPropertyPerformer("$concurrent"));
            // One PostDeleteCachePerformer instance is shared by all ten POST_DELETE registrations
            // below, from Operation through Object. Any state it keeps is therefore shared across
            // those element types.
            PostDeleteCachePerformer postDeleteCachePerformer = new PostDeleteCachePerformer();
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Operation", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Constructor", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Destructor", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Module", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Class", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Interface", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Package", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Delegate", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Struct", (IPerformer)postDeleteCachePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Object", (IPerformer)postDeleteCachePerformer);
            // POST_PROPERTY with a null property name runs PostPropertyPerformer for Operation and
            // Object. The Instantiates property on Object gets a separate refresh performer.
            extProviderModel.addPerformer((object)PerformerCategory.POST_PROPERTY, (object)null, (object)"Operation", (IPerformer)new PostPropertyPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.POST_PROPERTY, (object)null, (object)"Object", (IPerformer)new PostPropertyPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.POST_PROPERTY, (object)"Instantiates", (object)"Object", (IPerformer)new PostPropertyRefreshPerformer());
            // Post-processing hooks for message reference creation, dependency participant changes
            // and dependency moves.
            extProviderModel.addPerformer((object)PerformerCategory.POST_CREATE_REFERENCE, (object)"Message Link", (IPerformer)new PostReferenceMessageCreatePerformer());
            extProviderModel.addPerformer((object)PerformerCategory.POST_SET_PARTICIPANTS, (object)"Dependency Link", (IPerformer)new PostSetParticipantsPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.POST_MOVE, (object)"Dependency Link", (IPerformer)new DependencyLinkPostMovePerformer());
            // A single DependencyLinkCreatePerformer instance serves six registrations. Each one
            // keys a Dependency Link between two Objects by the third type: Class, Interface,
            // Struct, Delegate, Module or Enum.
            DependencyLinkCreatePerformer dependencyLinkCreatePerformer = new DependencyLinkCreatePerformer();
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Class", (IPerformer)dependencyLinkCreatePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Interface", (IPerformer)dependencyLinkCreatePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Struct", (IPerformer)dependencyLinkCreatePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Delegate", (IPerformer)dependencyLinkCreatePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Module", (IPerformer)dependencyLinkCreatePerformer);
            extProviderModel.addPerformer((object)PerformerCategory.CREATE, (object)"Dependency Link", (object)"Object", (object)"Object", (object)"Enum", (IPerformer)dependencyLinkCreatePerformer);
            // Dependency Link also gets its own POST_DELETE and PASTE_ELEMENT performers. The
            // paste entry carries an extra "Object" key.
            extProviderModel.addPerformer((object)PerformerCategory.POST_DELETE, (object)"Dependency Link", (IPerformer)new PostDeleteDependencyPerformer());
            extProviderModel.addPerformer((object)PerformerCategory.PASTE_ELEMENT, (object)"Dependency Link", (object)"Object", (IPerformer)new PasteDependencyLinkPerformer());
            // A second null-name PROPERTY entry on Object, alongside the $active,
            // $multiple_instance and $concurrent flags registered earlier.
            extProviderModel.addPerformer((object)PerformerCategory.PROPERTY, (object)null, (object)"Object", (IPerformer)new InstantiatesPropertiesPerformer());
            // Runs PostViewtypePropertyPerformer after the ViewType property of an Interaction
            // Diagram is set.
            extProviderModel.addPerformer((object)PerformerCategory.POST_PROPERTY, (object)"ViewType", (object)"Interaction Diagram", (IPerformer)new PostViewtypePropertyPerformer());
            // Link reference updaters. Message Link and Collaboration Link are keyed by type
            // alone. Association Link and Aggregates Link share the
            // AssociationLinkReferenceUpdater class and are bound to Objects on Interaction
            // Diagrams.
            extProviderModel.addLinkReferenceUpdater((object)"Message Link", (object)new Update.MessageLinkReferenceUpdater());
            extProviderModel.addLinkReferenceUpdater((object)"Collaboration Link", (object)new Update.CollaborationLinkReferenceUpdater());
            extProviderModel.addLinkReferenceUpdater((object)"Association Link", (object)"Object", (object)null, (object)"Interaction Diagram", (object)new Update.AssociationLinkReferenceUpdater());
            extProviderModel.addLinkReferenceUpdater((object)"Aggregates Link", (object)"Object", (object)null, (object)"Interaction Diagram", (object)new Update.AssociationLinkReferenceUpdater());
            // Node reference updaters for Object and Activation, each bound to the Interaction
            // Diagram type.
            extProviderModel.addNodeReferenceUpdater((object)"Object", (object)"Interaction Diagram", (object)new Update.InteractionObjectReferenceUpdater());
            extProviderModel.addNodeReferenceUpdater((object)"Activation", (object)"Interaction Diagram", (object)new Update.ActivationReferenceUpdater());
            // The action and property providers are registered last, and each gets a new instance.
            this.registerExtensionProvider("Module.ExtType.Action", (IExtensionProvider)new InteractionDiagramActionProvider());
            this.registerExtensionProvider("Module.ExtType.Property", (IExtensionProvider)new PropertyExtensionProvider());
            // Replaces the static SdaModelAccess.Instance with a new SdaModelAccessImpl. Each
            // Startup call installs a fresh object, so code reading Instance sees whichever was
            // assigned last.
            Elrevia.Together.OpenAPI3.SDA.SdaModelAccess.Instance = (Elrevia.Together.OpenAPI3.SDA.SdaModelAccess)new SDA.SdaModelAccessImpl();
        }

        /// <summary>
        /// Factory registered for Move_Link on Message Link in the Sequence view. It holds no
        /// state, and each createTool call returns a new MessageDragTool.
        /// </summary>
        private class MessageDragToolFactory : IToolFactory
        {
            internal MessageDragToolFactory()
            {
            }

            /// <summary>
            /// Returns a new tool on every call, so tool instances are never shared between uses.
            /// </summary>
            public ITool createTool()
            {
                return new Tool.MessageDragTool();
            }
        }

        /// <summary>
        /// Factory registered for Create_Link on Interaction Diagram with no element type. Each
        /// call returns a new InteractionCreateLinkTool.
        /// </summary>
        private class InteractionCreateLinkToolFactory : IToolFactory
        {
            internal InteractionCreateLinkToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.InteractionCreateLinkTool();
            }
        }

        /// <summary>
        /// Factory registered for Move_Node on Activation. Each call returns a new
        /// ActivationDragTool.
        /// </summary>
        private class ActivationDragToolFactory : IToolFactory
        {
            internal ActivationDragToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.ActivationDragTool();
            }
        }

        /// <summary>
        /// Factory registered for Route_Link on Message Link. Each call returns a new
        /// MessageRouteLinkTool.
        /// </summary>
        private class MessageRouteLinkToolFactory : IToolFactory
        {
            internal MessageRouteLinkToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.MessageRouteLinkTool();
            }
        }

        /// <summary>
        /// Factory registered for Route_Link on Return Link. Each call returns a new
        /// ReturnLinkRouteLinkTool.
        /// </summary>
        private class ReturnLinkRouteLinkToolFactory : IToolFactory
        {
            internal ReturnLinkRouteLinkToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.ReturnLinkRouteLinkTool();
            }
        }

        /// <summary>
        /// Factory registered for Route_Link on Collaboration Link. Each call returns a new
        /// CollaborationLinkRouteLinkTool.
        /// </summary>
        private class CollaborationLinkRouteLinkToolFactory : IToolFactory
        {
            internal CollaborationLinkRouteLinkToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.CollaborationLinkRouteLinkTool();
            }
        }

        /// <summary>
        /// Factory registered for Create_Node on Conditional Block. Each call returns a new
        /// StatementCreateTool.
        /// </summary>
        private class StatementCreateToolFactory : IToolFactory
        {
            internal StatementCreateToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.StatementCreateTool();
            }
        }

        /// <summary>
        /// Factory registered for Move_Node on Conditional Block. Each call returns a new
        /// StatementDragTool.
        /// </summary>
        private class StatementDragToolFactory : IToolFactory
        {
            internal StatementDragToolFactory()
            {
            }

            public ITool createTool()
            {
                return new Tool.StatementDragTool();
            }
        }
    }
}
