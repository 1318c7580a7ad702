/*
 * Registers everything the sequence and collaboration diagram support needs with the host's
 * extension manager, split across the plugin's preload, load, install and postload hooks.
 * OnPreload loads icons and model metadata. OnLoad then builds one model provider, one diagram
 * provider and two further providers, fills them with performers, reference updaters, layouts,
 * viewmaps and tool factories, and loads all four in a single call. OnInstall loads only the
 * actions provider. OnPostload adds signature helpers for two namespaces. Nested factories at the
 * end create a new editing tool on each request.
 */
using Elrevia.Together.Diagram.Basics.Diagram; 
using Elrevia.Together.Diagram.Basics.Diagram.Util; 
using Elrevia.Together.DiagramInteraction.ModelPerformers; 
using Elrevia.Together.DiagramInteraction.Layout; 
using Elrevia.Together.DiagramInteraction.Properties; 
using Elrevia.Together.DiagramInteraction.Shapes; 
using Elrevia.Together.DiagramInteraction.Signature; 
using Elrevia.Together.DiagramInteraction.Tool; 
using Elrevia.Together.DiagramInteraction.Actions; 
using Elrevia.Together.DiagramInteraction.SDA; 
using Elrevia.Together.DiagramInteraction.Update; 
using Elrevia.Together.InternalAPI.Util; 
using Elrevia.Together.ModelBasics.DesignPerformers; 
using Elrevia.Together.ModelBasics.DesignPerformers.DMUtil; 
using Elrevia.Together.OpenAPI3.Constraint; 
using Elrevia.Together.OpenAPI3.Extensibility; 
using Elrevia.Together.OpenAPI3.ModuleManager; 
using Elrevia.Together.OpenAPI3.ModuleManager.Basics; 
using Elrevia.Together.OpenAPI3.SDA; 
using Elrevia.Together.OpenAPI3.Types; 
using Elrevia.Together.UMLDiagrams1x.Sequence.Diagram; 
using Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes; 

namespace Elrevia.Together.DiagramInteraction { 
	/// <summary>
	/// Holds no state of its own; everything it does is build provider objects and hand them to
	/// ExtensionManagerAccess.Manager.Load.
	/// </summary>
	public class DiagramModule : TogetherPlugin { 
		/// <summary>
		/// Every provider in this class is built with this same group name, so all the icons,
		/// metadata, performers and tools registered here are loaded under one group.
		/// </summary>
		private const string GROUP = "Module.Diagram.Interaction"; 

		/// <summary>
		/// Loads icons and model metadata only; the performers, viewmaps and tools that act on
		/// these element types are registered later in OnLoad.
		/// </summary>
		public override void OnPreload() { 
			// Sized for exactly two providers; both slots are filled before Load is called, so
			// adding a third provider means enlarging this array too.
			IExtensionProvider[] providers = new IExtensionProvider[2]; 

			// Given this plugin's own assembly, so the image names passed below, such as
			// "actor32", are tied to this assembly rather than to the host's.
			ResourceExtensionProvider resources = new ResourceExtensionProvider( GROUP, System.Reflection.Assembly.GetExecutingAssembly() ); 
			// Property path used to make the three object images below apply only when that
			// property holds one of the listed values.
			string modelParentPath = "@stereotype";
			// Pairs the @stereotype property with the single value "actor"; only the object images
			// use this condition.
			PropertyNameValues actorProp = new PropertyNameValues(modelParentPath,new string[] {"actor"}); 
			// These three object registrations use the conditional overload, passing null and
			// actorProp; the activation, container, diagram, link and statement images use the
			// short form.
			resources.addImageResource( "TransparentLarge", InteractionObject.OBJECT_ELEMENT_NAME, null, actorProp, "actor32" );

			resources.addImageResource( "GreenSmall", InteractionObject.OBJECT_ELEMENT_NAME, null, actorProp, "tb_actor16" );
			resources.addImageResource( "TransparentSmall", InteractionObject.OBJECT_ELEMENT_NAME, null, actorProp, "tran_actor16" );

			// Activation gets one large and two small images; the statement and interaction
			// container get only the two small ones.
			resources.addImageResource( "TransparentLarge", Activation.ELEMENT_TYPE, "activation32" );

			resources.addImageResource( "GreenSmall", Activation.ELEMENT_TYPE, "tb_activation16" );

			resources.addImageResource( "TransparentSmall", Activation.ELEMENT_TYPE, "tran_activation16" );

			resources.addImageResource( "GreenSmall", InteractionContainer.ELEMENT_TYPE, "tb_interaction_container_16" );

			resources.addImageResource( "TransparentSmall", InteractionContainer.ELEMENT_TYPE, "tran_interaction_container_16" );

			// Both diagram kinds get the full set of three image kinds, large transparent plus
			// green and transparent small.
			resources.addImageResource( "TransparentLarge", CollaborationInteraction.DIAGRAM_ELEMENT_NAME,
				"collaboration_diagram32" );

			resources.addImageResource( "GreenSmall", CollaborationInteraction.DIAGRAM_ELEMENT_NAME,
				"collaboration_diagram16" );

			resources.addImageResource( "TransparentSmall", CollaborationInteraction.DIAGRAM_ELEMENT_NAME,
				"tran_collaboration_diagram16" );

			resources.addImageResource( "TransparentLarge", SequenceInteraction.DIAGRAM_ELEMENT_NAME, "sequence_diagram32" );

			resources.addImageResource( "GreenSmall", SequenceInteraction.DIAGRAM_ELEMENT_NAME, "sequence_diagram16" );

			resources.addImageResource( "TransparentSmall", SequenceInteraction.DIAGRAM_ELEMENT_NAME, "tran_sequence_diagram16" );

			// The three link kinds are registered for the GreenSmall kind only; no transparent or
			// large image is given for message, collaboration or return links.
			resources.addImageResource( "GreenSmall", MessageLink.ELEMENT_TYPE, "tb_message_link16" ); 

			resources.addImageResource( "GreenSmall", CollaborationLink.ELEMENT_TYPE, "tb_link_collaboration16" ); 

			resources.addImageResource( "GreenSmall", ReturnLink.ELEMENT_TYPE, "tb_return_link16" ); 

			resources.addImageResource( "GreenSmall", Statement.ELEMENT_TYPE, "tb_statement_block16" ); 

			resources.addImageResource( "TransparentSmall", Statement.ELEMENT_TYPE, "t_statement_block16" ); 

			// Separate from the model provider built in OnLoad; this one carries only metadata and
			// is loaded together with the image provider.
			ModelExtensionProvider modelProvider = new ModelExtensionProvider( GROUP ); 

			// One metadata object per element kind, covering the diagrams, objects, activations,
			// statement blocks and the three link kinds.
			modelProvider.addMetaData( new DiagramSequenceData() ); 

			modelProvider.addMetaData( new DiagramCollaborationData() ); 

			modelProvider.addMetaData( new InteractionObjectData() ); 

			modelProvider.addMetaData( new ActivationData() ); 

			modelProvider.addMetaData( new StatementBlockData() ); 

			modelProvider.addMetaData( new MessageLinkData() ); 

			modelProvider.addMetaData( new CollaborationLinkData() ); 

			modelProvider.addMetaData( new ReturnLinkData() ); 

			// Project, package and design package metadata are registered here as well, beside the
			// interaction-specific element kinds.
			modelProvider.addMetaData( new ProjectData() ); 

			modelProvider.addMetaData( new PackageData() ); 

			modelProvider.addMetaData( new DesignPackageData() ); 

			modelProvider.addMetaData( new InteractionContainerData() ); 

			modelProvider.addMetaData( new InteractionContainerLinkData() ); 

			// The image provider sits in the first slot and the metadata provider in the second,
			// and both go to the manager in the same Load call.
			providers[0] = resources; 

			providers[1] = modelProvider; 

			// A single Load call for the whole array, so the icons and metadata are handed over
			// together.
			ExtensionManagerAccess.Manager.Load( providers ); 
		} 

		/// <summary>
		/// Builds four providers and loads them together at the end; performers are keyed by a
		/// performer kind string followed by one or more element type names.
		/// </summary>
		public override void OnLoad() { 
			// A fresh provider with the same group as the one in OnPreload; it gathers every model
			// performer and reference updater below.
			ModelExtensionProvider modelProvider = new ModelExtensionProvider( GROUP ); 
			// Eight registrations, one for each pair of the two diagram kinds and the four parent
			// kinds: the two namespace containers, "mt:Namespace" and the project. Each pair gets
			// its own InteractionRefCollPostCreatePerformer instance.
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, InteractionNSContainer.ELEMENT_NAME, 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, DesignInteractionNSContainer.ELEMENT_NAME, 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, "mt:Namespace", 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, Project.ELEMENT_TYPE, 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, InteractionNSContainer.ELEMENT_NAME, 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, DesignInteractionNSContainer.ELEMENT_NAME, 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, "mt:Namespace", 
				new InteractionRefCollPostCreatePerformer() ); 
			modelProvider.addPerformer( "PostCreateReferenceCollection", 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, Project.ELEMENT_TYPE, 
				new InteractionRefCollPostCreatePerformer() ); 
			// Both diagram kinds share one performer class for child references and another for
			// deletion, each registered as a separate instance.
			modelProvider.addPerformer( "ChildReferences", 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new InteractionRCChildReferencesPerformer() ); 
			modelProvider.addPerformer( "ChildReferences", 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new InteractionRCChildReferencesPerformer() ); 
			modelProvider.addPerformer( "Delete", SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new InteractionRefCollDeletePerformer() ); 
			modelProvider.addPerformer( "Delete", CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new InteractionRefCollDeletePerformer() ); 
			// Message links and collaboration links started from an object go through the same
			// performer class, while a message started from an activation has its own performer.
			modelProvider.addPerformer( "Create", MessageLink.ELEMENT_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				new ObjectCreateLinkPerformer() ); 
			modelProvider.addPerformer( "Create", CollaborationLink.ELEMENT_TYPE, 
				InteractionObject.OBJECT_ELEMENT_NAME, new ObjectCreateLinkPerformer() ); 
			modelProvider.addPerformer( "Create", MessageLink.ELEMENT_TYPE, Activation.ELEMENT_TYPE, 
				new ActivationCreateMessagePerformer() 
				); 
			// Keyed on the design dependency link type and the message link type, handled by its
			// own dependency-link performer.
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, MessageLink.ELEMENT_TYPE, 
					new MessageLinkCreateDependencyLinkPerformer() ); 
			modelProvider.addPerformer( "Create", ReturnLink.ELEMENT_TYPE, Activation.ELEMENT_TYPE, 
					new ActivationCreateReturnLinkPerformer() ); 
			// Messages, return links and statements each have a Create performer keyed on the kind
			// of element they are created from.
			modelProvider.addPerformer( "Create", MessageLink.ELEMENT_TYPE, Statement.ELEMENT_TYPE, 
				new StatementCreateMessagePerformer() ); 

			// A statement can be created in an activation or inside another statement; both cases
			// use the same performer class.
			modelProvider.addPerformer( "Create", Statement.ELEMENT_TYPE, Activation.ELEMENT_TYPE, 
				new StatementCreatePerformer() ); 

			modelProvider.addPerformer( "Create", Statement.ELEMENT_TYPE, Statement.ELEMENT_TYPE, 
				new StatementCreatePerformer() ); 

			// Each deletable element kind inside a diagram has its own Delete performer: objects,
			// activations, statements and the three link kinds.
			modelProvider.addPerformer( "Delete", InteractionObject.OBJECT_ELEMENT_NAME, 
				new ObjectDeletePerformer() ); 
			modelProvider.addPerformer( "Delete", Activation.ELEMENT_TYPE, new ActivationDeletePerformer() ); 

			modelProvider.addPerformer( "Delete", Statement.ELEMENT_TYPE, new StatementDeletePerformer() ); 
			modelProvider.addPerformer( "Delete", CollaborationLink.ELEMENT_TYPE, 
				new CollaborationLinkDeletePerformer() ); 
			modelProvider.addPerformer( "Delete", MessageLink.ELEMENT_TYPE, 
				new MessageDeletePerformer() ); 
			modelProvider.addPerformer( "Delete", ReturnLink.ELEMENT_TYPE, 
					new ReturnLinkDeletePerformer() ); 

			// Keyed on "mt:DiagramInteraction" rather than on one diagram kind, so it covers any
			// element type registered under that name.
			modelProvider.addPerformer( "RefCollection", 
				"mt:DiagramInteraction", 
				new InteractionRefCollectionPerformer() ); 

			// The two nulls leave the first two keys open; only the "mt:DiagramInteraction" key is
			// fixed for reference creation.
			modelProvider.addPerformer( "CreateReference", null, null, "mt:DiagramInteraction", 
				new InteractionReferenceCreatePerformer() ); 

			// this is for interaction objects, messages other than a canvas paste on its own 
			modelProvider.addPerformer( "PasteElement", InteractionObject.OBJECT_ELEMENT_NAME, 
				new PasteObjectPerformer() ); 
			// Collaboration links and message links each get their own element-paste performer;
			// "Paste" for the diagram itself is a separate performer kind.
			modelProvider.addPerformer( "PasteElement", CollaborationLink.ELEMENT_TYPE, 
				new PasteCollaborationLinkPerformer() ); 
			modelProvider.addPerformer( "PasteElement", MessageLink.ELEMENT_TYPE, 
				new PasteMessageLinkPerformer() ); 
			// Whole-diagram paste is keyed on "mt:DiagramInteraction", while single elements use
			// "PasteElement".
			modelProvider.addPerformer( "Paste", "mt:DiagramInteraction", 
				new InteractionPastePerformer() ); 
			modelProvider.addPerformer( "PasteElement", InteractionContainer.ELEMENT_TYPE, 
				new InteractionContainerPastePerformer() ); 
			// Container links are registered once per diagram kind with the same
			// DMPasteLinkPerformer class, each as its own instance.
			modelProvider.addPerformer( "PasteElement", InteractionContainerLink.ELEMENT_TYPE, 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new DMPasteLinkPerformer() ); 
			modelProvider.addPerformer( "PasteElement", InteractionContainerLink.ELEMENT_TYPE, 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new DMPasteLinkPerformer() ); 
			// refcollections 
			modelProvider.addPerformer( InteractionRefCollPastePerformer.PERFORMER_TYPE, 
				CollaborationInteraction.DIAGRAM_ELEMENT_NAME, new InteractionRefCollPastePerformer() ); 
			// Both diagram kinds use InteractionRefCollPastePerformer under the performer kind
			// that class itself defines.
			modelProvider.addPerformer( InteractionRefCollPastePerformer.PERFORMER_TYPE, 
				SequenceInteraction.DIAGRAM_ELEMENT_NAME, new InteractionRefCollPastePerformer() ); 
			//references 
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.USER_SIZE_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionRefPropertyPerformer( InteractionRefPropertyPerformer.USER_SIZE_TAG ) ); 
			// Each tag is passed twice, as a registration key and to the constructor, so every
			// instance is built for the one tag it is registered under. The two colour tags use
			// InteractionColorPropertyPerformer; size, bounds, 3D look, hidden and link points use
			// InteractionRefPropertyPerformer.
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.BACKGROUND_COLOR_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionColorPropertyPerformer( InteractionRefPropertyPerformer.BACKGROUND_COLOR_TAG ) ); 
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.FOREGROUND_COLOR_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionColorPropertyPerformer( InteractionRefPropertyPerformer.FOREGROUND_COLOR_TAG ) );			
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.BOUNDS_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionRefPropertyPerformer( InteractionRefPropertyPerformer.BOUNDS_TAG ) );
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.LOOK_3D_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionRefPropertyPerformer( InteractionRefPropertyPerformer.LOOK_3D_TAG ) );
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.HIDDEN_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionRefPropertyPerformer( InteractionRefPropertyPerformer.HIDDEN_TAG ) );
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.LINK_POINTS_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new InteractionRefPropertyPerformer( InteractionRefPropertyPerformer.LINK_POINTS_TAG ) );
			// Sequence number and chain number are the only reference properties handled by
			// MessageRefPropertyPerformer.
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.SEQUENCE_NUMBER_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new MessageRefPropertyPerformer( InteractionRefPropertyPerformer.SEQUENCE_NUMBER_TAG ) );
			modelProvider.addPerformer( InteractionRefPropertyPerformer.PERFORMER_TYPE, InteractionRefPropertyPerformer.CHAIN_NUMBER_TAG, null, null, 
				InteractionRefPropertyPerformer.DM_ELEMENT_NAME, new MessageRefPropertyPerformer( InteractionRefPropertyPerformer.CHAIN_NUMBER_TAG ) );
			// model properties 
			modelProvider.addPerformer( "ChildEntities", MessageLink.ELEMENT_TYPE, 
				new DMChildEntitiesPerformer() ); 
			// Registered with a null tag, unlike the message property registrations that follow,
			// which each name a specific tag.
			modelProvider.addPerformer( "CProperty", null, MessageLink.ELEMENT_TYPE, new MessagePropertyPerformer() ); 
			// Creation, destruction and return flags of a message each get a performer constructed
			// with its own TAG_NAME, matching the key it is registered under.
			modelProvider.addPerformer( "CProperty", MessageCreationPropertyPerformer.TAG_NAME, 
				MessageLink.ELEMENT_TYPE, new MessageCreationPropertyPerformer( MessageCreationPropertyPerformer.TAG_NAME ) ); 
			modelProvider.addPerformer( "CProperty", MessageDestructionPropertyPerformer.TAG_NAME, 
				MessageLink.ELEMENT_TYPE, 
				new MessageDestructionPropertyPerformer( MessageDestructionPropertyPerformer.TAG_NAME ) ); 
			modelProvider.addPerformer( "CProperty", MessageReturnPropertyPerformer.TAG_NAME, 
				MessageLink.ELEMENT_TYPE, new MessageReturnPropertyPerformer( MessageReturnPropertyPerformer.TAG_NAME ) );
			modelProvider.addPerformer( "CProperty", BooleanPropertyPerformer.NONATOMIC_DELIVERY_TAG, 
				MessageLink.ELEMENT_TYPE, new BooleanPropertyPerformer( BooleanPropertyPerformer.NONATOMIC_DELIVERY_TAG ) );
			// The same StatementPropertyPerformer class serves both statement tags and takes no
			// tag argument, unlike the message and object property performers.
			modelProvider.addPerformer( "CProperty", "@StatementExpression", Statement.ELEMENT_TYPE, 
				new StatementPropertyPerformer() ); 
			modelProvider.addPerformer( "CProperty", "@StatementType", Statement.ELEMENT_TYPE, 
				new StatementPropertyPerformer() ); 
			// Active, multiple-instance and concurrent object flags all use
			// BooleanPropertyPerformer, each instance built for the tag it is keyed under.
			modelProvider.addPerformer( "CProperty", BooleanPropertyPerformer.ACTIVE_TAG, 
				InteractionObject.OBJECT_ELEMENT_NAME, new BooleanPropertyPerformer( BooleanPropertyPerformer.ACTIVE_TAG ) ); 
			modelProvider.addPerformer( "CProperty", BooleanPropertyPerformer.MULTIPLE_INSTANCE_TAG, 
				InteractionObject.OBJECT_ELEMENT_NAME, 
				new BooleanPropertyPerformer( BooleanPropertyPerformer.MULTIPLE_INSTANCE_TAG ) ); 
			modelProvider.addPerformer( "CProperty", BooleanPropertyPerformer.CONCURRENT_TAG, 
				InteractionObject.OBJECT_ELEMENT_NAME, 
				new BooleanPropertyPerformer( BooleanPropertyPerformer.CONCURRENT_TAG ) ); 

			// Two registrations of the imported-shortcut property for objects, one per diagram
			// kind, both handled by ObjectShortcutPropertyPerformer.
			modelProvider.addPerformer( "ReferenceProperty", ShortcutPropertyPerformer.IMPORTED_TAG,
				InteractionObject.OBJECT_ELEMENT_NAME, null, SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new ObjectShortcutPropertyPerformer() ); 

			modelProvider.addPerformer( "ReferenceProperty", ShortcutPropertyPerformer.IMPORTED_TAG,
				InteractionObject.OBJECT_ELEMENT_NAME, null, CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new ObjectShortcutPropertyPerformer() ); 

			// One instance is shared by all ten PostDelete registrations below, so any state it
			// keeps is common to operations, constructors, destructors, modules, classes,
			// interfaces, namespaces, delegates, structs and objects.
			ModelPerformer postDeleteDestroy = new PostDeleteDestinationPerformer(); 
			modelProvider.addPerformer( "PostDelete", Operation.OPERATION_ELEMENT_NAME, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Constructor.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Destructor.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Module.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Class.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Interface.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Namespace.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Delegate.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", Struct.ELEMENT_TYPE, postDeleteDestroy ); 
			modelProvider.addPerformer( "PostDelete", InteractionObject.OBJECT_ELEMENT_NAME, postDeleteDestroy ); 

			// Runs after the "$Instantiates" property of an object is set.
			modelProvider.addPerformer( "PostProperty", "$Instantiates", InteractionObject.OBJECT_ELEMENT_NAME, new PostInstantiatesPropertyPerformer() ); 
			modelProvider.addPerformer( "PostCreateReference", MessageLink.ELEMENT_TYPE, new PostReferenceMessageCreatePerformer() ); 
			// design:DependencyLinks 
			modelProvider.addPerformer( "PostSetParticipants", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, new PostDependencyLinkSetParticipantsPerformer() ); 
			// PostSetParticipants and PostMove performers are registered for design dependency
			// links.
			modelProvider.addPerformer( "PostMove", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, new DependencyLinkPostMovePerformer() ); 

			// Shared by the ten Create registrations below, which differ only in the last element
			// type, from classes and interfaces to "rc:Enum" and "eco:Class"; the two object-type
			// keys stay the same in each.
			ModelPerformer depLinkCreatePerf = new ObjectCreateDependencyLinkPerformer(); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, Class.ELEMENT_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, Interface.ELEMENT_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, Struct.ELEMENT_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, Delegate.ELEMENT_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, Module.ELEMENT_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, "rc:Enum", depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, DesignUtilSDA.DESIGN_CLASS_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, DesignUtilSDA.DESIGN_INTERFACE_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, DesignUtilSDA.DESIGN_ASSOC_CLASS_TYPE, depLinkCreatePerf ); 
			modelProvider.addPerformer( "Create", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, 
				InteractionObject.OBJECT_ELEMENT_NAME, "eco:Class", depLinkCreatePerf ); 

			// Dependency links also get a PostDelete performer and an object-level paste
			// performer, completing their create, move and delete handling.
			modelProvider.addPerformer( "PostDelete", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, new PostDeleteDependencyPerformer() ); 

			modelProvider.addPerformer( "PasteElement", DesignUtil.DESIGN_DEPENDENCY_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, new ObjectDependencyLinkPastePerformer() ); 

			// model properties 
			modelProvider.addPerformer( "CProperty", null, InteractionObject.OBJECT_ELEMENT_NAME, new ObjectPropertyPerformer() ); 
			// The view type tag of "mt:DiagramInteraction" has a PostProperty performer here and a
			// CProperty performer two lines below, each a different class.
			modelProvider.addPerformer( "PostProperty", InteractionDiagram.VIEWTYPE_TAG, "mt:DiagramInteraction", new PostViewtypePropertyPerformer() );
			// Keyed on the display name "Interaction Diagram" rather than on an element type
			// constant.
			modelProvider.addPerformer( "GetRegistrationClass", "Interaction Diagram", new RegPropertyPerformer() );
			modelProvider.addPerformer( "CProperty", InteractionDiagram.VIEWTYPE_TAG, "mt:DiagramInteraction", new InteractionViewTypePropertyPerformer() );

			// referenceupdaters 
			modelProvider.addLinkReferenceUpdater( MessageLink.ELEMENT_TYPE, new MessageLinkReferenceUpdater() ); 
			// Collaboration links have their own link updater beside the message one; association
			// links are covered only when they join objects in an "mt:DiagramInteraction" diagram.
			modelProvider.addLinkReferenceUpdater( CollaborationLink.ELEMENT_TYPE, new CollaborationLinkReferenceUpdater() ); 
			// The null leaves one key open; the link type, object type and diagram type are fixed.
			modelProvider.addLinkReferenceUpdater( AssociationLink.ASSOCIATION_LINK_TYPE, InteractionObject.OBJECT_ELEMENT_NAME, null, 
				"mt:DiagramInteraction", new AssociationLinkReferenceUpdater() ); 
			// Objects and activations get node updaters scoped to "mt:DiagramInteraction"; the
			// interaction container updater below has no diagram scope.
			modelProvider.addNodeReferenceUpdater( InteractionObject.OBJECT_ELEMENT_NAME, "mt:DiagramInteraction", new InteractionObjectReferenceUpdater() ); 
			modelProvider.addNodeReferenceUpdater( Activation.ELEMENT_TYPE, "mt:DiagramInteraction", new ActivationReferenceUpdater() ); 

			// The same DMChildEntitiesPerformer class used for message links also serves both
			// diagram kinds.
			modelProvider.addPerformer( "ChildEntities", SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new DMChildEntitiesPerformer() ); 
			modelProvider.addPerformer( "ChildEntities", CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new DMChildEntitiesPerformer() ); 
			// The reference collection of "mt:DiagramInteraction" diagrams has one updater,
			// InteractionRCUpdater.
			modelProvider.addReferenceCollectionUpdater( "mt:DiagramInteraction", new InteractionRCUpdater() ); 
			modelProvider.addNodeReferenceUpdater( InteractionContainer.ELEMENT_TYPE, new InteractionContainerReferenceUpdater() ); 

			// Collects layouts, viewmaps and tool factories; it is loaded in the same call as the
			// model provider at the end of OnLoad.
			DiagramExtensionProvider diagramProvider = new DiagramExtensionProvider( GROUP ); 
			// Each diagram kind gets its own layout factory, while both use the common
			// DiagramViewmap from the shared UML shapes namespace.
			diagramProvider.addLayoutFactory( SequenceInteraction.DIAGRAM_ELEMENT_NAME, new SequenceLayoutFactory() ); 
			diagramProvider.addLayoutFactory( CollaborationInteraction.DIAGRAM_ELEMENT_NAME, new CollaborationLayoutFactory() ); 
			diagramProvider.addViewmap( SequenceInteraction.DIAGRAM_ELEMENT_NAME, new Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes.DiagramViewmap() ); 
			diagramProvider.addViewmap( CollaborationInteraction.DIAGRAM_ELEMENT_NAME, new Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes.DiagramViewmap() ); 
			// Objects are drawn differently per diagram kind: InteractionObjectViewmap on sequence
			// diagrams and the common ObjectViewmap on collaboration diagrams.
			diagramProvider.addViewmap( InteractionObject.OBJECT_ELEMENT_NAME, SequenceInteraction.DIAGRAM_ELEMENT_NAME, new InteractionObjectViewmap() ); 
			diagramProvider.addViewmap( InteractionObject.OBJECT_ELEMENT_NAME, CollaborationInteraction.DIAGRAM_ELEMENT_NAME, new Elrevia.Together.UMLDiagrams1x.Common.Diagram.Shapes.ObjectViewmap() ); 
			diagramProvider.addViewmap( MessageLink.ELEMENT_TYPE, new MessageLinkViewmap() ); 
			diagramProvider.addViewmap( CollaborationLink.ELEMENT_TYPE, new CollaborationLinkViewmap() ); 
			diagramProvider.addViewmap( Activation.ELEMENT_TYPE, new ActivationViewmap() ); 
			diagramProvider.addViewmap( Statement.ELEMENT_TYPE, new StatementViewmap() ); 
			diagramProvider.addViewmap( ReturnLink.ELEMENT_TYPE, new ReturnLinkViewmap() );
			// Message and return links also register the extra viewmaps their own viewmap classes
			// list, through the shared registration helper.
			ViewmapRegistrationUtil.addSatelliteViewmaps( diagramProvider, MessageLink.ELEMENT_TYPE, MessageLinkViewmap.getSatelliteViewmaps());
			ViewmapRegistrationUtil.addSatelliteViewmaps(diagramProvider, ReturnLink.ELEMENT_TYPE, ReturnLinkViewmap.getSatelliteViewmaps());

			// tools 
			diagramProvider.addToolFactory( "Create_Link", null, "mt:DiagramInteraction", new InteractionCreateLinkToolFactory() ); 
			// Dragging a message uses a different tool on sequence and collaboration diagrams;
			// every other tool below is registered once for "mt:DiagramInteraction".
			diagramProvider.addToolFactory( "Move_Link", MessageLink.ELEMENT_TYPE, SequenceInteraction.DIAGRAM_ELEMENT_NAME, 
				new MessageDragToolFactory() ); 
			diagramProvider.addToolFactory( "Move_Link", MessageLink.ELEMENT_TYPE, CollaborationInteraction.DIAGRAM_ELEMENT_NAME, 
				new CollabMessageDragToolFactory() ); 
			// Source and destination routing share one factory class per link kind, each
			// registered as a separate instance.
			diagramProvider.addToolFactory( "Route_Link_Source", MessageLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new MessageRouteToolFactory() ); 
			diagramProvider.addToolFactory( "Route_Link_Dest", MessageLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new MessageRouteToolFactory() ); 
			diagramProvider.addToolFactory( "Route_Link_Source", ReturnLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new ReturnLinkRouteToolFactory() ); 
			diagramProvider.addToolFactory( "Route_Link_Dest", ReturnLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new ReturnLinkRouteToolFactory() ); 
			diagramProvider.addToolFactory( "Route_Link_Source", CollaborationLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new CollaborationLinkRouteToolFactory() ); 
			diagramProvider.addToolFactory( "Route_Link_Dest", CollaborationLink.ELEMENT_TYPE, "mt:DiagramInteraction", 
				new CollaborationLinkRouteToolFactory() ); 
			// Activations and statements get move tools; statements also get a create tool.
			diagramProvider.addToolFactory( "Move_Node", Activation.ELEMENT_TYPE, 
				"mt:DiagramInteraction", new ActivationDragToolFactory() ); 
			diagramProvider.addToolFactory( "Create_Node", Statement.ELEMENT_TYPE, 
				"mt:DiagramInteraction", new StatementCreateToolFactory() ); 
			diagramProvider.addToolFactory( "Move_Node", Statement.ELEMENT_TYPE, 
				"mt:DiagramInteraction", new StatementDragToolFactory() ); 


			// Set before the providers are loaded, so any code that reads SdaModelAccess.Instance
			// from then on gets this implementation.
			SdaModelAccess.Instance = new SdaModelAccessImpl(); 

			// All four providers go in one Load call: the model provider, two providers built here
			// from GROUP for actions and properties, and the diagram provider.
			ExtensionManagerAccess.Manager.Load( new IExtensionProvider[] {
			                                                                  modelProvider,
			                                                                  new InteractionDiagramActionsExtensionProvider( GROUP ),
			                                                                  new InteractionDiagramPropertyProvider( GROUP ),
			                                                                  diagramProvider
			                                                              } );
		} 

		/// <summary>
		/// Loads only the actions provider, the same kind that OnLoad also passes to the manager.
		/// </summary>
		public override void OnInstall() { 
			ExtensionManagerAccess.Manager.Load( new InteractionDiagramActionsExtensionProvider( GROUP ) ); 
		} 

		/// <summary>
		/// Both the "design" and "eco_design" namespaces get a SignatureHelper, each a separate
		/// instance.
		/// </summary>
		public override void OnPostload() { 
			SignatureProcessor.Instance.AddSignatureHelper( "design", 
				new SignatureHelper() ); 
			SignatureProcessor.Instance.AddSignatureHelper( "eco_design", 
				new SignatureHelper() ); 
		} 

		/// <summary>
		/// Each nested factory returns a new tool on every createTool call, so no tool state
		/// carries over from one use to the next.
		/// </summary>
		private class MessageDragToolFactory : IToolFactory 
		{ 
			/// <summary>
			/// Internal and empty; these factories are only built inside this class.
			/// </summary>
			internal MessageDragToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new MessageDragTool(); 
			} 
		} 

		/// <summary>
		/// Used only for message drags on collaboration diagrams.
		/// </summary>
		private class CollabMessageDragToolFactory : IToolFactory 
		{ 
			internal CollabMessageDragToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new CollabMessageDragTool(); 
			} 
		} 

		/// <summary>
		/// Registered for "Create_Link" with no element type key, so it serves link creation on any
		/// "mt:DiagramInteraction" diagram.
		/// </summary>
		private class InteractionCreateLinkToolFactory : IToolFactory 
		{ 
			internal InteractionCreateLinkToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new InteractionCreateLinkTool(); 
			} 
		} 

		/// <summary>
		/// Backs the "Move_Node" tool for activations.
		/// </summary>
		private class ActivationDragToolFactory : IToolFactory 
		{ 
			internal ActivationDragToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new ActivationDragTool(); 
			} 
		} 

		/// <summary>
		/// One factory class serves both routing ends of a message link.
		/// </summary>
		private class MessageRouteToolFactory : IToolFactory 
		{ 
			internal MessageRouteToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() 
			{ 
				return new MessageRouteLinkTool(); 
			} 
		} 

		/// <summary>
		/// Serves both routing ends of a return link.
		/// </summary>
		private class ReturnLinkRouteToolFactory : IToolFactory 
		{ 
			internal ReturnLinkRouteToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() 
			{ 
				return new ReturnLinkRouteLinkTool(); 
			} 
		} 

		/// <summary>
		/// Serves both routing ends of a collaboration link.
		/// </summary>
		private class CollaborationLinkRouteToolFactory : IToolFactory 
		{ 
			internal CollaborationLinkRouteToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new CollaborationLinkRouteLinkTool(); 
			} 
		} 

		/// <summary>
		/// Backs "Create_Node" for statements.
		/// </summary>
		private class StatementCreateToolFactory : IToolFactory 
		{ 
			internal StatementCreateToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new StatementCreateTool(); 
			} 
		} 

		/// <summary>
		/// Backs "Move_Node" for statements.
		/// </summary>
		private class StatementDragToolFactory : IToolFactory 
		{ 
			internal StatementDragToolFactory() {} 

			public Elrevia.Together.DrawingSurface.ITool createTool() { 
				return new StatementDragTool(); 
			} 
		} 
	} 
} 
