/*
 * Sets up a diagram plug-in module by filling extension providers with icons, display names,
 * property labels, viewmaps, editors, decorators, tool factories, updaters, option setters and
 * handlers, visibility filters, and action and property providers. The host drives it through
 * OnLoad or Install. Each of these first runs a registration method on this instance and then
 * passes the instance to the module manager's Load. Almost every entry pairs a string key with an
 * object, so the strings here must match the ones other code looks up. The label work moves
 * through registStringResources, registerStringResources and two helpers for link and diagram
 * label sets. All of these end in the two protected registerStringResource wrappers at the bottom.
 */
namespace Elrevia.Together.DiagramBasics {
    
    using Elrevia.Together.Core;
    using Elrevia.Together.Core.Print;
    using Elrevia.Together.DiagramBasics.InplaceEditor;
    using Elrevia.Together.DiagramBasics.Properties;
    using Elrevia.Together.DiagramBasics.Tool;
    using Elrevia.Together.DiagramBasics.Update;
    using Elrevia.Together.DiagramBasics.Viewmap;
    using Elrevia.Together.DiagramBasics.Viewmap.Decorator;
    using Elrevia.Together.DiagramManager;
    using Elrevia.Together.Model;
    using Elrevia.Together.OpenAPI3.ModuleManager;
    using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
    using Elrevia.Together.OpenAPI3.Resources;
    using System;
    using System.Reflection;
    
    /// <summary>
    /// Plug-in entry point for the basic diagram pieces. It is both a module known to the module
    /// manager by the name passed to the base constructor and a host plug-in driven through OnLoad,
    /// OnUnload and Install.
    /// </summary>
    public class DiagramBasicsModule : BaseModule, Elrevia.Together.OpenAPI3.Extensibility.ITogetherPlugin {
        
        /// <summary>
        /// The constructor only passes the fixed module name to BaseModule and registers nothing
        /// itself. Providers exist only after OnLoad or Install has called Startup or Setup on the
        /// instance.
        /// </summary>
        public DiagramBasicsModule() : base("Module.Diagram.Basics") {
        }
        
        /// <summary>
        /// Runs the runtime registration before handing this module to the module manager, so the
        /// providers and resources exist when the manager loads it. Install calls Setup instead of
        /// Startup, so only the action provider is registered on that path.
        /// </summary>
        public void OnLoad() {
            // Startup creates new provider objects on every call. A second OnLoad on the same
            // instance would register every extension type again, each time with fresh providers.
            this.Startup();
            // The manager is reached through the static ModuleManagerAccess.Manager. If that
            // accessor is null when OnLoad runs, the call throws NullReferenceException, and the
            // registrations Startup has already made stay in place.
            Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
        }
        
        /// <summary>
        /// Unloading does nothing. No provider registered by Startup or Setup is removed here, and
        /// the module is not handed back to the manager.
        /// </summary>
        public void OnUnload() {
        }
        
        /// <summary>
        /// Install-time path. It registers only what Setup registers and then loads the module the
        /// same way OnLoad does.
        /// </summary>
        public void Install() {
            // Setup and Startup each create their own DiagramActionProvider. So the action
            // provider on this path is a different object from the one OnLoad registers, though
            // both use the same extension-type key.
            this.Setup();
            // This is the same Load call as in OnLoad. Here the manager receives the module
            // holding only what Setup registered, with no resource, diagram or property provider.
            Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
        }
        
        /// <summary>
        /// This override of the BaseModule hook is called only from Install in this class. It uses
        /// the same "Module.ExtType.Action" key as the action registration near the end of Startup.
        /// </summary>
        public override void Setup() {
            // A new provider is built on each call, and this class keeps no field that refers to
            // it. Whatever registerExtensionProvider stores is how the rest of the program reaches
            // it.
            this.registerExtensionProvider("Module.ExtType.Action", new DiagramActionProvider());
        }
        
        /// <summary>
        /// Registers every runtime extension in a fixed order. The resource provider is filled with
        /// icons and strings, then the diagram provider gets viewmaps, editors, decorators, tool
        /// factories, updaters, option setters, handlers and filters. Last come the action and
        /// property providers. Each registration pairs a string key with a handler, so a key that
        /// differs in spelling from the one used elsewhere will not match.
        /// </summary>
        public override void Startup() {
            // The provider lives only in this local, so every resource added to it is added within
            // this one Startup call, through the two helper methods and the icon lines below.
            ResourceExtensionProvider resourcesProvider = new ResourceExtensionProvider();
            // The provider is registered first and filled afterwards, so the registered instance
            // is the same one that receives every resource added below.
            this.registerExtensionProvider("Module.ExtType.Resource", resourcesProvider);
            // Metaclass display names are registered before the per-property labels. Both use the
            // same metaclass keys, such as "Note" and "Class Diagram".
            this.registStringResources(resourcesProvider);
            // Unlike registStringResources, this helper binds labels to individual model
            // properties. It also passes an assembly to the provider, which the display-name
            // entries do not.
            this.registerStringResources(resourcesProvider);
            // Each icon entry pairs a metaclass key with a bitmap size and a resource name. Note
            // and Object get large, small and palette images. The link types below get only a
            // small one.
            resourcesProvider.registerResource("Note", BitmapType.LARGE, "note32");
            // The bitmap names follow the size they are registered for: a name ending in 32 for
            // LARGE, a "tb_" name ending in 16 for SMALL, and a "tran_" name ending in 16 for
            // PALETTE.
            resourcesProvider.registerResource("Note", BitmapType.SMALL, "tb_note16");
            resourcesProvider.registerResource("Note", BitmapType.PALETTE, "tran_note16");
            // This line spells BitmapType with its full namespace. It is the same enum the other
            // lines reach through the Resources using directive, so the two forms are the same.
            resourcesProvider.registerResource("Object", Elrevia.Together.OpenAPI3.Resources.BitmapType.LARGE, "object32");
            resourcesProvider.registerResource("Object", BitmapType.SMALL, "tb_object16");
            resourcesProvider.registerResource("Object", BitmapType.PALETTE, "tran_object16");
            // Of the five link types given icons, Dependency, Association, Generalization and Note
            // Link also have a viewmap or a visibility filter below. Aggregates Link has neither
            // in this method.
            resourcesProvider.registerResource("Aggregates Link", BitmapType.SMALL, "tb_aggregates_link16");
            resourcesProvider.registerResource("Association Link", BitmapType.SMALL, "tb_association_link16");
            resourcesProvider.registerResource("Dependency Link", BitmapType.SMALL, "tb_dependency_link16");
            resourcesProvider.registerResource("Generalization Link", BitmapType.SMALL, "tb_generalization_link16");
            resourcesProvider.registerResource("Note Link", BitmapType.SMALL, "tb_note_link16");
            // The diagram provider is registered before it is filled, which matches how the
            // resource provider is handled above.
            DiagramExtensionProvider diagramProvider = new DiagramExtensionProvider();
            // Every add call in the rest of Startup goes to this single provider instance, so all
            // diagram extensions from this module are grouped under the one
            // "Module.ExtType.Diagram" registration.
            this.registerExtensionProvider("Module.ExtType.Diagram", diagramProvider);
            // Each add call takes an object array. For keyed entries the first element is the key
            // and the second is the handler. The updater calls below pass only the handler.
            diagramProvider.addViewmap(new object[] {
                        "Note",
                        new NoteViewmap()});
            // There are four viewmaps. Note and Object are nodes, and Note Link and Dependency
            // Link are the only link metaclasses given a viewmap here. Other link types such as
            // Association Link get icons or filters but no viewmap from this module.
            diagramProvider.addViewmap(new object[] {
                        "Note Link",
                        new NoteLinkViewmap()});
            diagramProvider.addViewmap(new object[] {
                        "Object",
                        new ObjectViewmap()});
            // "Dependency Link" is used as a key for a viewmap, an icon, a display name, a link
            // label set and a visibility filter. Renaming it in one place without the others
            // breaks that link.
            diagramProvider.addViewmap(new object[] {
                        "Dependency Link",
                        new DependencyLinkViewmap()});
            // In-place editors are keyed by an editor name rather than a metaclass, unlike the
            // viewmaps above. Whatever code requests an editor must use "TextField" or "TextArea"
            // exactly as written here.
            diagramProvider.addInplaceEditor(new object[] {
                        "TextField",
                        new TextFieldInplaceEditor()});
            diagramProvider.addInplaceEditor(new object[] {
                        "TextArea",
                        new TextAreaInplaceEditor()});
            // Decorator keys end in "Icon" and are not metaclass names. Each decorator is a single
            // new instance registered once, under "ShortcutIcon" or "LockedIcon".
            diagramProvider.addDecorator(new object[] {
                        "ShortcutIcon",
                        new ShortcutDecorator()});
            diagramProvider.addDecorator(new object[] {
                        "LockedIcon",
                        new LockedDecorator()});
            // There are nine tool factories, one new instance each, keyed by underscore-joined
            // action names. In order they cover event handling, resizing, moving nodes and links,
            // creating nodes and links, area selection, link routing and drag and drop.
            diagramProvider.addToolFactory(new object[] {
                        "Handle_Event",
                        new DefaultEventHandlerToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Resize_Element",
                        new DefaultResizeToolFactory()});
            // Moving has separate factories for nodes and links, "Move_Node" and "Move_Link".
            // Creation is split the same way, with "Create_Node" and "Create_Link".
            diagramProvider.addToolFactory(new object[] {
                        "Move_Node",
                        new DefaultMoveNodeToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Move_Link",
                        new DefaultMoveLinkToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Create_Node",
                        new DefaultCreateNodeToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Create_Link",
                        new DefaultCreateLinkToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Select_Area",
                        new DefaultSelectAreaToolFactory()});
            diagramProvider.addToolFactory(new object[] {
                        "Route_Link",
                        new DefaultRouteLinkToolFactory()});
            // "Drag_And_Drop" is the last tool key. Its factory class name uses "Dnd", so search
            // by the key string rather than the class name when tracing it.
            diagramProvider.addToolFactory(new object[] {
                        "Drag_And_Drop",
                        new DefaultDndToolFactory()});
            // Updaters carry no key, so each one applies to its whole category: nodes, links or
            // the diagram.
            diagramProvider.addNodeUpdater(new object[] {
                        new NodeUpdater()});
            // The updater arrays hold one element, unlike the two-element keyed arrays, so the
            // handler sits at index 0 here rather than index 1.
            diagramProvider.addLinkUpdater(new object[] {
                        new LinkUpdater()});
            // The three updater categories are node, link and diagram, and each gets exactly one
            // new instance from this module.
            diagramProvider.addDiagramUpdater(new object[] {
                        new DiagramUpdater()});
            // The first eight option setters each get their own setter class instance rather than
            // a shared typed singleton. They cover grid width and height, grid display and
            // snapping, page borders, default font, compartment style and the 3D look.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.GridWidth",
                        new GridWidthSetter()});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.GridHeight",
                        new GridHeightSetter()});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.ShowGrid",
                        new ShowGridSetter()});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.SnapToGrid",
                        new SnapToGridSetter()});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.ShowPageBorders",
                        new ShowPageBorderSetter()});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.DefaultFont",
                        new DefaultFontSetter()});
            // "Diagram.CompartmentAsLine" has its own setter class. "Print.CompartmentAsLine"
            // further down is a different key and uses the shared BooleanOptionSetter instead.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.CompartmentAsLine",
                        new CompartmentAsLineSetter()});
            // The key is "Diagram.3DLook" while the class is Look3DSetter, with the words in the
            // other order. Search by the key string to find where the option is used.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.3DLook",
                        new Look3DSetter()});
            // Shared singleton setters are reused across many options. Their type fixes how the
            // stored value is read: integer, boolean, string, float or font.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.DetailLevel",
                        IntegerOptionSetter.Instance});
            // One IntegerOptionSetter.Instance is registered under several keys, both here and in
            // the Print section. The setter object alone does not identify an option; only the key
            // string in each array does.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.MemberFormat",
                        IntegerOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.AlphabeticallySort",
                        BooleanOptionSetter.Instance});
            // Both sort options are read as booleans through the same shared instance, and each
            // also gets a handler entry below under the identical key.
            diagramProvider.addOptionSetter(new object[] {
                        "Diagram.SortByVisibility",
                        BooleanOptionSetter.Instance});
            // An option may have both a setter and a handler under the same key. DetailLevel and
            // MemberFormat update the viewmap when they change, while the two sort options go to
            // the sorting handler.
            diagramProvider.addOptionHandler(new object[] {
                        "Diagram.DetailLevel",
                        UpdateViewmapHandler.Instance});
            diagramProvider.addOptionHandler(new object[] {
                        "Diagram.MemberFormat",
                        UpdateViewmapHandler.Instance});
            // Both sort keys share SortingHandler.Instance, so a change to either option reaches
            // the same handler object. The viewmap options just above share
            // UpdateViewmapHandler.Instance in the same way.
            diagramProvider.addOptionHandler(new object[] {
                        "Diagram.AlphabeticallySort",
                        SortingHandler.Instance});
            diagramProvider.addOptionHandler(new object[] {
                        "Diagram.SortByVisibility",
                        SortingHandler.Instance});
            // "UML.ShowReferencedClassNames" gets a setter but no option handler in this method,
            // unlike DetailLevel, MemberFormat and the two sort options.
            diagramProvider.addOptionSetter(new object[] {
                        "UML.ShowReferencedClassNames",
                        BooleanOptionSetter.Instance});
            // The Print options start here. None of the Print keys gets an option handler or
            // filter in this method. Each has only a shared setter chosen by the type of its
            // value.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Header",
                        StringOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Footer",
                        StringOptionSetter.Instance});
            // Seven print keys use FloatOptionSetter: zoom, custom height, custom width and the
            // four margins, so each of these values is read as a float.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Zoom",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.CustomHeight",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.CustomWidth",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.MarginBottom",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.MarginLeft",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.MarginTop",
                        FloatOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.MarginRight",
                        FloatOptionSetter.Instance});
            // Eight print flags from FitToPage through PrintFooter use the shared boolean setter,
            // one registration each.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.FitToPage",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PrintBorder",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PrintPageNumbers",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.EmptyPages",
                        BooleanOptionSetter.Instance});
            // PrintHeader and PrintFooter are boolean switches. They are separate keys from
            // Print.Header and Print.Footer, which are registered with the string setter above.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PrintHeader",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Shadows",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.CompartmentAsLine",
                        BooleanOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PrintFooter",
                        BooleanOptionSetter.Instance});
            // Print.Font is the only key that uses FontOptionSetter here. The diagram-level
            // default font uses its own DefaultFontSetter class instead.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Font",
                        FontOptionSetter.Instance});
            // Orientation, paper size and the three alignment keys are stored through the integer
            // setter. Which number stands for which choice is not set in this class.
            diagramProvider.addOptionSetter(new object[] {
                        "Print.Orientation",
                        IntegerOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PaperSize",
                        IntegerOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.PageNumbersAlign",
                        IntegerOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.HeaderAlign",
                        IntegerOptionSetter.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "Print.FooterAlign",
                        IntegerOptionSetter.Instance});
            // Each visibility option is wired in three steps under one option key. A
            // ViewOptionSetter stores the value, a filter on the element type reads that same key,
            // and VisibilityHandler reacts to changes. All three keys must match exactly,
            // including the "Generalisation" spelling used here against the "Generalization Link"
            // metaclass.
            diagramProvider.addOptionSetter(new object[] {
                        "ViewManag.ShowNotes",
                        ViewOptionSetter.Instance});
            // TrueFilter receives the option key through its constructor, while the array key
            // "Note" names the metaclass it applies to. The two strings in this array play
            // different roles and are not interchangeable.
            diagramProvider.addFilter(new object[] {
                        "Note",
                        new TrueFilter("ViewManag.ShowNotes")});
            // VisibilityHandler.Instance is one object shared by all five visibility options. It
            // is registered under each option key, in the same setter, filter, handler order every
            // time.
            diagramProvider.addOptionHandler(new object[] {
                        "ViewManag.ShowNotes",
                        VisibilityHandler.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "ViewManag.ShowDependencyLinks",
                        ViewOptionSetter.Instance});
            diagramProvider.addFilter(new object[] {
                        "Dependency Link",
                        new TrueFilter("ViewManag.ShowDependencyLinks")});
            diagramProvider.addOptionHandler(new object[] {
                        "ViewManag.ShowDependencyLinks",
                        VisibilityHandler.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "ViewManag.ShowAssociationLinks",
                        ViewOptionSetter.Instance});
            // Association Link has a visibility filter, a small icon, a display name and link
            // labels, but no viewmap in this method.
            diagramProvider.addFilter(new object[] {
                        "Association Link",
                        new TrueFilter("ViewManag.ShowAssociationLinks")});
            diagramProvider.addOptionHandler(new object[] {
                        "ViewManag.ShowAssociationLinks",
                        VisibilityHandler.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "ViewManag.ShowGeneralisationLinks",
                        ViewOptionSetter.Instance});
            // This is the only filter whose metaclass key and option key differ in spelling.
            // Copying one string into the other would break either the metaclass match or the
            // option match.
            diagramProvider.addFilter(new object[] {
                        "Generalization Link",
                        new TrueFilter("ViewManag.ShowGeneralisationLinks")});
            diagramProvider.addOptionHandler(new object[] {
                        "ViewManag.ShowGeneralisationLinks",
                        VisibilityHandler.Instance});
            diagramProvider.addOptionSetter(new object[] {
                        "ViewManag.ShowShortcuts",
                        ViewOptionSetter.Instance});
            // Shortcuts are filtered on "Category_Node" with ShortcutFilter rather than TrueFilter
            // on a single metaclass, unlike the other visibility options.
            diagramProvider.addFilter(new object[] {
                        "Category_Node",
                        new ShortcutFilter("ViewManag.ShowShortcuts")});
            // Although its filter is keyed by category rather than metaclass, the shortcut option
            // still uses the same VisibilityHandler.Instance as the other four.
            diagramProvider.addOptionHandler(new object[] {
                        "ViewManag.ShowShortcuts",
                        VisibilityHandler.Instance});
            // Startup registers its own action provider here. So the OnLoad path has one even
            // though OnLoad never calls Setup, where the only other action registration lives.
            this.registerExtensionProvider("Module.ExtType.Action", new DiagramActionProvider());
            // The property provider is registered last, after all resources and diagram extensions
            // are in place.
            this.registerExtensionProvider("Module.ExtType.Property", new PropertyProvider());
        }
        
        /// <summary>
        /// Maps metaclass keys to display-name resource keys. The first argument is the metaclass
        /// key used throughout this module, and the last is the resource key.
        /// </summary>
        private void registStringResources(ResourceExtensionProvider resourcesProvider) {
            // "Interaction Diagram" has two variant-specific entries, Sequence and Collaboration,
            // plus a plain entry. The plain entry uses the collaboration resource.
            resourcesProvider.registerStringResource("Interaction Diagram", "Sequence", "Metaclass.DIAGRAM_SEQUENCE");
            // This three-string overload puts a variant name between the metaclass key and the
            // resource key. Every later entry in this method uses the two-string form with no
            // variant.
            resourcesProvider.registerStringResource("Interaction Diagram", "Collaboration", "Metaclass.DIAGRAM_COLLABORATION");
            resourcesProvider.registerStringResource("Interaction Diagram", "Metaclass.DIAGRAM_COLLABORATION");
            // "Package Diagram" maps to the CLASSDEFAULT resource, not to a PACKAGE diagram key.
            resourcesProvider.registerStringResource("Package Diagram", "Metaclass.DIAGRAM_CLASSDEFAULT");
            // Each remaining entry maps one metaclass key to one "Metaclass." resource key.
            // Several of these keys, such as "Note", "Object" and the link names, are the same
            // strings used for icons, viewmaps and filters in Startup.
            resourcesProvider.registerStringResource("Class Diagram", "Metaclass.DIAGRAM_CLASS");
            resourcesProvider.registerStringResource("Use Case Diagram", "Metaclass.DIAGRAM_USECASE");
            resourcesProvider.registerStringResource("State Diagram", "Metaclass.DIAGRAM_STATECHART");
            resourcesProvider.registerStringResource("Activity Diagram", "Metaclass.DIAGRAM_ACTIVITY");
            resourcesProvider.registerStringResource("Component Diagram", "Metaclass.DIAGRAM_COMPONENT");
            resourcesProvider.registerStringResource("Deployment Diagram", "Metaclass.DIAGRAM_DEPLOYMENT");
            // Model, Project and Package all get display names. Only Project and Package also get
            // property labels in registerStringResources.
            resourcesProvider.registerStringResource("Model", "Metaclass.MODEL");
            resourcesProvider.registerStringResource("Project", "Metaclass.PROJECT");
            resourcesProvider.registerStringResource("Package", "Metaclass.PACKAGE");
            resourcesProvider.registerStringResource("Class", "Metaclass.CLASS");
            resourcesProvider.registerStringResource("Interface", "Metaclass.INTERFACE");
            resourcesProvider.registerStringResource("Struct", "Metaclass.STRUCT");
            resourcesProvider.registerStringResource("Enum", "Metaclass.ENUM");
            // "EnumValue" is written as one word, while other multi-word keys such as "Use Case"
            // and "Start State" keep their spaces. Each spelling has to be kept as it stands.
            resourcesProvider.registerStringResource("EnumValue", "Metaclass.ENUMVALUE");
            resourcesProvider.registerStringResource("Event", "Metaclass.EVENT");
            resourcesProvider.registerStringResource("Indexer", "Metaclass.INDEXER");
            resourcesProvider.registerStringResource("Delegate", "Metaclass.DELEGATE");
            resourcesProvider.registerStringResource("Attribute", "Metaclass.ATTRIBUTE");
            resourcesProvider.registerStringResource("Operation", "Metaclass.OPERATION");
            resourcesProvider.registerStringResource("Operator", "Metaclass.OPERATOR");
            resourcesProvider.registerStringResource("Constructor", "Metaclass.CONSTRUCTOR");
            resourcesProvider.registerStringResource("Destructor", "Metaclass.DESTRUCTOR");
            resourcesProvider.registerStringResource("Property", "Metaclass.PROPERTY");
            resourcesProvider.registerStringResource("Generalization Link", "Metaclass.LINK_GENERALIZATION");
            resourcesProvider.registerStringResource("Implementation Link", "Metaclass.LINK_IMPLEMENTATION");
            resourcesProvider.registerStringResource("Association Link", "Metaclass.LINK_ASSOCIATION");
            resourcesProvider.registerStringResource("Dependency Link", "Metaclass.LINK_DEPENDENCY");
            resourcesProvider.registerStringResource("Note", "Metaclass.NOTE");
            resourcesProvider.registerStringResource("Object", "Metaclass.OBJECT");
            resourcesProvider.registerStringResource("Actor", "Metaclass.ACTOR");
            resourcesProvider.registerStringResource("Use Case", "Metaclass.USECASE");
            resourcesProvider.registerStringResource("Extension Point", "Metaclass.EXTENSIONPOINT");
            resourcesProvider.registerStringResource("System Boundary", "Metaclass.SYSTEMBOUNDARY");
            resourcesProvider.registerStringResource("State", "Metaclass.STATE");
            resourcesProvider.registerStringResource("Start State", "Metaclass.START");
            resourcesProvider.registerStringResource("End State", "Metaclass.END");
            resourcesProvider.registerStringResource("History", "Metaclass.HISTORY");
            resourcesProvider.registerStringResource("Internal Transition", "Metaclass.INTERNAL_TRANSITION");
            resourcesProvider.registerStringResource("Deferred Event", "Metaclass.DEFERRED_EVENT");
            // Synchronization Bar uses the FORKJOIN display resource. Its property labels later
            // use the shorter "Fork" resource prefix.
            resourcesProvider.registerStringResource("Synchronization Bar", "Metaclass.FORKJOIN");
            resourcesProvider.registerStringResource("Activity", "Metaclass.ACTIVITY");
            resourcesProvider.registerStringResource("Decision", "Metaclass.DECISION");
            resourcesProvider.registerStringResource("Signal Receipt", "Metaclass.SIGNALRECEIPT");
            resourcesProvider.registerStringResource("Signal Sending", "Metaclass.SIGNALSEND");
            resourcesProvider.registerStringResource("Swimlane", "Metaclass.SWIMLANE");
            resourcesProvider.registerStringResource("Subsystem", "Metaclass.SUBSYSTEM");
            resourcesProvider.registerStringResource("Component", "Metaclass.COMPONENT");
            resourcesProvider.registerStringResource("Node", "Metaclass.NODE");
            resourcesProvider.registerStringResource("Activation", "Metaclass.ACTIVATION");
            // Conditional Block maps to the STATEMENTBLOCK resource. Its property labels later use
            // the "StatBlock" prefix.
            resourcesProvider.registerStringResource("Conditional Block", "Metaclass.STATEMENTBLOCK");
            resourcesProvider.registerStringResource("Note Link", "Metaclass.LINK_NOTE");
            resourcesProvider.registerStringResource("Communicates Link", "Metaclass.LINK_COMMUNICATES");
            resourcesProvider.registerStringResource("Extends Link", "Metaclass.LINK_EXTENDS");
            resourcesProvider.registerStringResource("Includes Link", "Metaclass.LINK_INCLUDES");
            // Message Link gets its display name here and its own label set in
            // registerStringResources. It is not passed to registerLinkStringResources with the
            // other links.
            resourcesProvider.registerStringResource("Message Link", "Metaclass.LINK_MESSAGE");
            resourcesProvider.registerStringResource("Return Link", "Metaclass.LINK_RETURN");
            resourcesProvider.registerStringResource("Collaboration Link", "Metaclass.LINK_COLLABORATION");
            resourcesProvider.registerStringResource("Aggregates Link", "Metaclass.LINK_AGGREGATES");
            // Transition and Object Flow lack the "Link" suffix but are still handed to
            // registerLinkStringResources, so they receive the full link label set.
            resourcesProvider.registerStringResource("Transition", "Metaclass.LINK_TRANSITION");
            resourcesProvider.registerStringResource("Object Flow", "Metaclass.LINK_OBJECTFLOW");
            resourcesProvider.registerStringResource("Supports Link", "Metaclass.LINK_SUPPORTS");
        }
        
        /// <summary>
        /// Registers localized labels for individual properties of each metaclass. The arguments
        /// are the metaclass key, the resource key, the provider, the assembly holding the
        /// resources, and the model property name. An optional sixth argument limits the label to
        /// one language.
        /// </summary>
        private void registerStringResources(ResourceExtensionProvider resourcesProvider) {
            // The resource strings are looked up in the assembly that contains AssemblyDetector,
            // not in this module's own assembly.
            System.Reflection.Assembly metaData = typeof(Elrevia.Together.Core.AssemblyDetector).Assembly;
            // Property names keep their prefixes exactly as the model uses them, for example
            // "$name", "@stereotype" or a plain "Visibility". Changing a prefix breaks the match
            // with the model property.
            this.registerStringResource("Class", "PropertyPacker.Class.Name.Name", resourcesProvider, metaData, "$name");
            // The colour properties use bare snake_case names, foreground_color and
            // background_color. The same two names recur for most node metaclasses below, each
            // time under that metaclass's own resource key.
            this.registerStringResource("Class", "PropertyPacker.Class.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Class", "PropertyPacker.Class.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Class", "PropertyPacker.Class.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            // "Alias", "Namespace", "Sealed" and similar names have no prefix. So all three naming
            // forms, "$", "@" and bare, occur within the Class entries alone.
            this.registerStringResource("Class", "PropertyPacker.Class.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Class", "PropertyPacker.Class.File.Name", resourcesProvider, metaData, "$file");
            this.registerStringResource("Class", "PropertyPacker.Class.Namespace.Name", resourcesProvider, metaData, "Namespace");
            this.registerStringResource("Class", "PropertyPacker.Class.Abstract.Name", resourcesProvider, metaData, "$abstract");
            this.registerStringResource("Class", "PropertyPacker.Class.Sealed.Name", resourcesProvider, metaData, "Sealed");
            // The Extends and Implements labels are bound to "ExtendsText" and "ImplementsText".
            // Interface below uses only "ExtendsText".
            this.registerStringResource("Class", "PropertyPacker.Class.Extends.Name", resourcesProvider, metaData, "ExtendsText");
            this.registerStringResource("Class", "PropertyPacker.Class.Implements.Name", resourcesProvider, metaData, "ImplementsText");
            this.registerStringResource("Class", "PropertyPacker.Class.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Class", "PropertyPacker.Class.Persistent.Name", resourcesProvider, metaData, "persistent");
            this.registerStringResource("Class", "PropertyPacker.Class.Author.Name", resourcesProvider, metaData, "@author");
            this.registerStringResource("Class", "PropertyPacker.Class.Version.Name", resourcesProvider, metaData, "Version");
            this.registerStringResource("Class", "PropertyPacker.Class.Since.Name", resourcesProvider, metaData, "Since");
            // Entries ending in "vbnet" register a label that applies only to that language. They
            // sit alongside the language-neutral labels for the same property names, such as
            // "$abstract" and "Sealed".
            this.registerStringResource("Class", "PropertyPacker.Class.Abstract.VB.Name", resourcesProvider, metaData, "$abstract", "vbnet");
            this.registerStringResource("Class", "PropertyPacker.Class.Sealed.VB.Name", resourcesProvider, metaData, "Sealed", "vbnet");
            // Interface repeats the Class list without Abstract, Sealed, Implements and the VB
            // entries. Every entry uses the "Interface" resource prefix, so the two sets can be
            // reworded separately.
            this.registerStringResource("Interface", "PropertyPacker.Interface.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Interface", "PropertyPacker.Interface.File.Name", resourcesProvider, metaData, "$file");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Namespace.Name", resourcesProvider, metaData, "Namespace");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Extends.Name", resourcesProvider, metaData, "ExtendsText");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Persistent.Name", resourcesProvider, metaData, "persistent");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Author.Name", resourcesProvider, metaData, "@author");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Version.Name", resourcesProvider, metaData, "Version");
            this.registerStringResource("Interface", "PropertyPacker.Interface.Since.Name", resourcesProvider, metaData, "Since");
            // Attribute, Operation, Property and the other member metaclasses get no
            // foreground_color or background_color labels. Those appear only on node-like
            // metaclasses.
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Alias.Name", resourcesProvider, metaData, "Alias");
            // The attribute type label points at "$shortType". Operation, Constructor and Delegate
            // use that same property name for their Returns label.
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Type.Name", resourcesProvider, metaData, "$shortType");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Associates.Name", resourcesProvider, metaData, "Associates");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.New.Name", resourcesProvider, metaData, "New");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Static.Name", resourcesProvider, metaData, "Static");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Initial.Name", resourcesProvider, metaData, "InitialValue");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Const.Name", resourcesProvider, metaData, "Const");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Readonly.Name", resourcesProvider, metaData, "ReadOnlyModifier");
            // The Attribute VB labels cover eight modifiers: Abstract, Override, Sealed,
            // Overloads, Virtual, New, Static and Const. Only New, Static and Const also have
            // language-neutral Attribute labels above.
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Abstract.VB.Name", resourcesProvider, metaData, "$abstract", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Override.VB.Name", resourcesProvider, metaData, "Override", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Sealed.VB.Name", resourcesProvider, metaData, "Sealed", "vbnet");
            // "$overloads" is registered only with the "vbnet" tag in this method: for Attribute,
            // Property, Operation and Constructor.
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Overloads.VB.Name", resourcesProvider, metaData, "$overloads", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Virtual.VB.Name", resourcesProvider, metaData, "Virtual", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Static.VB.Name", resourcesProvider, metaData, "Static", "vbnet");
            this.registerStringResource("Attribute", "PropertyPacker.Attribute.Const.VB.Name", resourcesProvider, metaData, "Const", "vbnet");
            // Property members reuse the Attribute VB resource keys, so their VB labels match the
            // Attribute labels.
            this.registerStringResource("Property", "PropertyPacker.Attribute.Abstract.VB.Name", resourcesProvider, metaData, "$abstract", "vbnet");
            // Because these entries use the Attribute resource keys, changing a string such as
            // Attribute.Override.VB.Name changes the VB label for both Attribute and Property.
            this.registerStringResource("Property", "PropertyPacker.Attribute.Override.VB.Name", resourcesProvider, metaData, "Override", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.Sealed.VB.Name", resourcesProvider, metaData, "Sealed", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.Overloads.VB.Name", resourcesProvider, metaData, "$overloads", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.Virtual.VB.Name", resourcesProvider, metaData, "Virtual", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.Static.VB.Name", resourcesProvider, metaData, "Static", "vbnet");
            this.registerStringResource("Property", "PropertyPacker.Attribute.Const.VB.Name", resourcesProvider, metaData, "Const", "vbnet");
            // Operation's language-neutral list has twenty-one entries under its own prefix.
            // Constructor below copies it entry for entry except ReturnTypeName.
            this.registerStringResource("Operation", "PropertyPacker.Operation.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Params.Name", resourcesProvider, metaData, "Params");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Associates.Name", resourcesProvider, metaData, "Associates");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Returns.Name", resourcesProvider, metaData, "$shortType");
            // The same Returns resource key is registered for two property names, "$shortType" and
            // "ReturnTypeName", so both properties show the same label for Operation.
            this.registerStringResource("Operation", "PropertyPacker.Operation.Returns.Name", resourcesProvider, metaData, "ReturnTypeName");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Sealed.Name", resourcesProvider, metaData, "Sealed");
            this.registerStringResource("Operation", "PropertyPacker.Operation.New.Name", resourcesProvider, metaData, "New");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Static.Name", resourcesProvider, metaData, "Static");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Virtual.Name", resourcesProvider, metaData, "Virtual");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Abstract.Name", resourcesProvider, metaData, "$abstract");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Override.Name", resourcesProvider, metaData, "Override");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Extern.Name", resourcesProvider, metaData, "Extern");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Input.Name", resourcesProvider, metaData, "Input");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Output.Name", resourcesProvider, metaData, "Output");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Time.Name", resourcesProvider, metaData, "Time");
            // "@preconditions" and "@postconditions" also appear for Use Case below, there under
            // the UseCase resource keys, so one property name can carry different labels per
            // metaclass.
            this.registerStringResource("Operation", "PropertyPacker.Operation.Precondition.Name", resourcesProvider, metaData, "@preconditions");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Postcondition.Name", resourcesProvider, metaData, "@postconditions");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Semantics.Name", resourcesProvider, metaData, "Semantics");

            // Operation's VB set has the same modifiers as Attribute's except Const, each under an
            // Operation resource key rather than an Attribute one.
            this.registerStringResource("Operation", "PropertyPacker.Operation.Abstract.VB.Name", resourcesProvider, metaData, "$abstract", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Override.VB.Name", resourcesProvider, metaData, "Override", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Sealed.VB.Name", resourcesProvider, metaData, "Sealed", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Overloads.VB.Name", resourcesProvider, metaData, "$overloads", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Virtual.VB.Name", resourcesProvider, metaData, "Virtual", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");
            this.registerStringResource("Operation", "PropertyPacker.Operation.Static.VB.Name", resourcesProvider, metaData, "Static", "vbnet");

            // Delegate has the same Returns pair as Operation, "$shortType" and "ReturnTypeName",
            // but a shorter list and only one VB entry, for New.
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Params.Name", resourcesProvider, metaData, "Params");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Returns.Name", resourcesProvider, metaData, "$shortType");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Returns.Name", resourcesProvider, metaData, "ReturnTypeName");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.New.Name", resourcesProvider, metaData, "New");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Delegate", "PropertyPacker.Delegate.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");

            // Event reuses the Operation VB resource keys for New and Static.
            this.registerStringResource("Event", "PropertyPacker.Operation.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");
            // Event has only these two VB labels in this method and no language-neutral property
            // labels, not even for its name.
            this.registerStringResource("Event", "PropertyPacker.Operation.Static.VB.Name", resourcesProvider, metaData, "Static", "vbnet");

            // Constructor reuses the Operation resource keys, so its labels follow any change to
            // the Operation strings.
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Params.Name", resourcesProvider, metaData, "Params");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Associates.Name", resourcesProvider, metaData, "Associates");
            // Constructor's Returns label is bound only to "$shortType". Unlike Operation and
            // Delegate, it has no ReturnTypeName entry.
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Returns.Name", resourcesProvider, metaData, "$shortType");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Sealed.Name", resourcesProvider, metaData, "Sealed");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.New.Name", resourcesProvider, metaData, "New");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Static.Name", resourcesProvider, metaData, "Static");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Virtual.Name", resourcesProvider, metaData, "Virtual");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Abstract.Name", resourcesProvider, metaData, "$abstract");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Override.Name", resourcesProvider, metaData, "Override");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Extern.Name", resourcesProvider, metaData, "Extern");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Input.Name", resourcesProvider, metaData, "Input");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Output.Name", resourcesProvider, metaData, "Output");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Time.Name", resourcesProvider, metaData, "Time");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Precondition.Name", resourcesProvider, metaData, "@preconditions");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Postcondition.Name", resourcesProvider, metaData, "@postconditions");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Semantics.Name", resourcesProvider, metaData, "Semantics");

            // Constructor's seven VB entries mirror Operation's VB entries under the same
            // Operation keys.
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Abstract.VB.Name", resourcesProvider, metaData, "$abstract", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Override.VB.Name", resourcesProvider, metaData, "Override", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Sealed.VB.Name", resourcesProvider, metaData, "Sealed", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Overloads.VB.Name", resourcesProvider, metaData, "$overloads", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Virtual.VB.Name", resourcesProvider, metaData, "Virtual", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.New.VB.Name", resourcesProvider, metaData, "New", "vbnet");
            this.registerStringResource("Constructor", "PropertyPacker.Operation.Static.VB.Name", resourcesProvider, metaData, "Static", "vbnet");

            // Project gets only two labels: its "$name" and the bare "Path" property.
            this.registerStringResource("Project", "PropertyPacker.Project.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Project", "PropertyPacker.Project.Path.Name", resourcesProvider, metaData, "Path");
            // The property name "Package" is also labelled for every diagram metaclass in
            // registerDiagramStringResources, there under the Diagram.Package resource key.
            this.registerStringResource("Package", "PropertyPacker.Package.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Package", "PropertyPacker.Package.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Package", "PropertyPacker.Package.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Package", "PropertyPacker.Package.Background.Name", resourcesProvider, metaData, "background_color");
            // For Package, the Namespace resource key labels the "Package" property.
            this.registerStringResource("Package", "PropertyPacker.Package.Namespace.Name", resourcesProvider, metaData, "Package");
            this.registerStringResource("Package", "PropertyPacker.Package.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            // "$note_text" and "text_only" are the Note-specific properties. text_only is bare
            // snake_case like the colour names.
            this.registerStringResource("Note", "PropertyPacker.Note.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Note", "PropertyPacker.Note.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Note", "PropertyPacker.Note.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Note", "PropertyPacker.Note.Text.Name", resourcesProvider, metaData, "$note_text");
            this.registerStringResource("Note", "PropertyPacker.Note.TextOnly.Name", resourcesProvider, metaData, "text_only");
            this.registerStringResource("Note", "PropertyPacker.Note.TextOnly.Name", resourcesProvider, metaData, "text_only");
            // Object's first labels cover the "$" flags $active, $concurrent and
            // $multiple_instance. "Instantiates" is a bare name.
            this.registerStringResource("Object", "PropertyPacker.Object.Active.Name", resourcesProvider, metaData, "$active");
            this.registerStringResource("Object", "PropertyPacker.Object.Concurrent.Name", resourcesProvider, metaData, "$concurrent");
            this.registerStringResource("Object", "PropertyPacker.Object.Instantiates.Name", resourcesProvider, metaData, "Instantiates");
            this.registerStringResource("Object", "PropertyPacker.Object.Multiple.Name", resourcesProvider, metaData, "$multiple_instance");
            this.registerStringResource("Object", "PropertyPacker.Object.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Object", "PropertyPacker.Object.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Object", "PropertyPacker.Object.Background.Name", resourcesProvider, metaData, "background_color");
            // The resource key reads "Persistance" while the property is "$persistence". Each
            // spelling has to match its own side, the resource table or the model, so neither can
            // be changed alone.
            this.registerStringResource("Object", "PropertyPacker.Object.Persistance.Name", resourcesProvider, metaData, "$persistence");
            this.registerStringResource("Object", "PropertyPacker.Object.State.Name", resourcesProvider, metaData, "$state");
            this.registerStringResource("Object", "PropertyPacker.Object.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            // Property's language-neutral labels use the "Property" prefix, while its VB labels
            // above use Attribute keys. Its "Params" property is labelled through a "Param"
            // resource key.
            this.registerStringResource("Property", "PropertyPacker.Property.Alias.Name", resourcesProvider, metaData, "Alias");
            this.registerStringResource("Property", "PropertyPacker.Property.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Property", "PropertyPacker.Property.Associates.Name", resourcesProvider, metaData, "Associates");
            this.registerStringResource("Property", "PropertyPacker.Property.Getter.Name", resourcesProvider, metaData, "Getter");
            this.registerStringResource("Property", "PropertyPacker.Property.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Property", "PropertyPacker.Property.Setter.Name", resourcesProvider, metaData, "Setter");
            this.registerStringResource("Property", "PropertyPacker.Property.Static.Name", resourcesProvider, metaData, "Static");
            this.registerStringResource("Property", "PropertyPacker.Property.Virtual.Name", resourcesProvider, metaData, "Virtual");
            this.registerStringResource("Property", "PropertyPacker.Property.Abstract.Name", resourcesProvider, metaData, "$abstract");
            this.registerStringResource("Property", "PropertyPacker.Property.Override.Name", resourcesProvider, metaData, "Override");
            this.registerStringResource("Property", "PropertyPacker.Property.New.Name", resourcesProvider, metaData, "New");
            this.registerStringResource("Property", "PropertyPacker.Property.Type.Name", resourcesProvider, metaData, "$shortType");
            this.registerStringResource("Property", "PropertyPacker.Property.Visibility.Name", resourcesProvider, metaData, "Visibility");
            this.registerStringResource("Property", "PropertyPacker.Property.Param.Name", resourcesProvider, metaData, "Params");
            // "$explanation" is labelled for Actor, Use Case, State, Component and Node in this
            // method.
            this.registerStringResource("Actor", "PropertyPacker.Actor.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Actor", "PropertyPacker.Actor.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Actor", "PropertyPacker.Actor.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Actor", "PropertyPacker.Actor.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Actor", "PropertyPacker.Actor.Explanation.Name", resourcesProvider, metaData, "$explanation");
            // The resource prefix "UseCase" drops the space found in the metaclass key "Use Case".
            // Only the metaclass argument has to match the model's spelling.
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Explanation.Name", resourcesProvider, metaData, "$explanation");
            // "$rank", "$normal_flow" and "$alternate_flow" are labelled only for Use Case.
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Rank.Name", resourcesProvider, metaData, "$rank");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.PreConditions.Name", resourcesProvider, metaData, "@preconditions");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.PostConditions.Name", resourcesProvider, metaData, "@postconditions");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.NFlow.Name", resourcesProvider, metaData, "$normal_flow");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.AFlow.Name", resourcesProvider, metaData, "$alternate_flow");
            this.registerStringResource("Use Case", "PropertyPacker.UseCase.Abstract.Name", resourcesProvider, metaData, "$abstract");
            // Extension Point gets a single label, for its name, and nothing else.
            this.registerStringResource("Extension Point", "PropertyPacker.EPoint.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Background.Name", resourcesProvider, metaData, "background_color");
            // State reuses the SysBoundary resource keys for its labels.
            this.registerStringResource("State", "PropertyPacker.SysBoundary.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("State", "PropertyPacker.SysBoundary.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("State", "PropertyPacker.SysBoundary.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("State", "PropertyPacker.SysBoundary.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            // This Explanation label uses a SysBoundary resource key, although System Boundary
            // itself registers no explanation label above.
            this.registerStringResource("State", "PropertyPacker.SysBoundary.Explanation.Name", resourcesProvider, metaData, "$explanation");
            // The event arguments, guard, action and send clause use the same "$" property names
            // as the transition fields in registerLinkStringResources, but under IntTrans resource
            // keys.
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.arg.Name", resourcesProvider, metaData, "$event_arguments");
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Guard.Name", resourcesProvider, metaData, "$guard_condition");
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Action.Name", resourcesProvider, metaData, "$action_expression");
            this.registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Send.Name", resourcesProvider, metaData, "$send_clause");
            this.registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Arg.Name", resourcesProvider, metaData, "$event_arguments");
            // "$condition" is also labelled for Message Link and for every link metaclass, each
            // time with a different resource key.
            this.registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Condition.Name", resourcesProvider, metaData, "$condition");
            // Start State and End State each get name, stereotype and the two colours, under the
            // short prefixes "Start" and "End".
            this.registerStringResource("Start State", "PropertyPacker.Start.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Start State", "PropertyPacker.Start.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Start State", "PropertyPacker.Start.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Start State", "PropertyPacker.Start.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("End State", "PropertyPacker.End.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("End State", "PropertyPacker.End.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("End State", "PropertyPacker.End.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("End State", "PropertyPacker.End.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Background.Name", resourcesProvider, metaData, "background_color");
            // "@syncCondition" is the only extra property labelled for the synchronization bar
            // beyond the shared four.
            this.registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Sync.Name", resourcesProvider, metaData, "@syncCondition");
            this.registerStringResource("History", "PropertyPacker.History.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("History", "PropertyPacker.History.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("History", "PropertyPacker.History.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("History", "PropertyPacker.History.Background.Name", resourcesProvider, metaData, "background_color");
            // "$deep" is labelled only for History.
            this.registerStringResource("History", "PropertyPacker.History.Deep.Name", resourcesProvider, metaData, "$deep");
            // Activity, Decision, Signal Sending, Signal Receipt and Swimlane each get the same
            // four labels: name, stereotype, foreground and background.
            this.registerStringResource("Activity", "PropertyPacker.Activity.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Activity", "PropertyPacker.Activity.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Activity", "PropertyPacker.Activity.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Activity", "PropertyPacker.Activity.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Decision", "PropertyPacker.Decision.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Decision", "PropertyPacker.Decision.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Decision", "PropertyPacker.Decision.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Decision", "PropertyPacker.Decision.Background.Name", resourcesProvider, metaData, "background_color");
            // The resource prefixes are shortened here to "SSend" and "SReceipt", while the
            // metaclass keys keep their full spaced names.
            this.registerStringResource("Signal Sending", "PropertyPacker.SSend.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Signal Sending", "PropertyPacker.SSend.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Signal Sending", "PropertyPacker.SSend.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Signal Sending", "PropertyPacker.SSend.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Swimlane", "PropertyPacker.Swimlane.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Swimlane", "PropertyPacker.Swimlane.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Swimlane", "PropertyPacker.Swimlane.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Swimlane", "PropertyPacker.Swimlane.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Component", "PropertyPacker.Component.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Component", "PropertyPacker.Component.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Component", "PropertyPacker.Component.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Component", "PropertyPacker.Component.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Component", "PropertyPacker.Component.Explanation.Name", resourcesProvider, metaData, "$explanation");
            // "$type" is labelled for Component, Node and every diagram metaclass, each under its
            // own resource key.
            this.registerStringResource("Component", "PropertyPacker.Component.Type.Name", resourcesProvider, metaData, "$type");
            this.registerStringResource("Subsystem", "PropertyPacker.Subsystem.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Subsystem", "PropertyPacker.Subsystem.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Subsystem", "PropertyPacker.Subsystem.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Subsystem", "PropertyPacker.Subsystem.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Node", "PropertyPacker.Node.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Node", "PropertyPacker.Node.Stereotype.Name", resourcesProvider, metaData, "@stereotype");
            this.registerStringResource("Node", "PropertyPacker.Node.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Node", "PropertyPacker.Node.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Node", "PropertyPacker.Node.Explanation.Name", resourcesProvider, metaData, "$explanation");
            this.registerStringResource("Node", "PropertyPacker.Node.Type.Name", resourcesProvider, metaData, "$type");
            // Activation gets name and colours but, unlike most nodes here, no stereotype label.
            this.registerStringResource("Activation", "PropertyPacker.Activation.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Activation", "PropertyPacker.Activation.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Activation", "PropertyPacker.Activation.Background.Name", resourcesProvider, metaData, "background_color");
            this.registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Foreground.Name", resourcesProvider, metaData, "foreground_color");
            this.registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Background.Name", resourcesProvider, metaData, "background_color");
            // StatementType and StatementExpression are bare property names labelled only for
            // Conditional Block.
            this.registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Statement.Name", resourcesProvider, metaData, "StatementType");
            this.registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Expression.Name", resourcesProvider, metaData, "StatementExpression");
            // Message Link uses its own "Message" prefix. Since it is not passed to
            // registerLinkStringResources, it has no role, cardinality or qualifier labels.
            this.registerStringResource("Message Link", "PropertyPacker.Message.Name.Name", resourcesProvider, metaData, "$name");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Client.Name", resourcesProvider, metaData, "Client");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Supplier.Name", resourcesProvider, metaData, "Supplier");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Label.Name", resourcesProvider, metaData, "@label");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Sequence.Name", resourcesProvider, metaData, "SequenceNumber");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Creation.Name", resourcesProvider, metaData, "Creation");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Destruction.Name", resourcesProvider, metaData, "Destruction");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Arguments.Name", resourcesProvider, metaData, "Arguments");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Return.Name", resourcesProvider, metaData, "Return");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Arrow.Name", resourcesProvider, metaData, "ReturnArrow");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Condition.Name", resourcesProvider, metaData, "$condition");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Iteration.Name", resourcesProvider, metaData, "Iteration");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Constraint.Name", resourcesProvider, metaData, "$constraint");
            this.registerStringResource("Message Link", "PropertyPacker.Message.Synchronization.Name", resourcesProvider, metaData, "Synchronization");
            this.registerStringResource("Message Link", "PropertyPacker.Message.SendTime.Name", resourcesProvider, metaData, "$send_time");
            this.registerStringResource("Message Link", "PropertyPacker.Message.ReceiveTime.Name", resourcesProvider, metaData, "$receive_time");
            // The Delivery label is bound to the bare property "NonatomicDelivery".
            this.registerStringResource("Message Link", "PropertyPacker.Message.Delivery.Name", resourcesProvider, metaData, "NonatomicDelivery");
            this.registerStringResource("Message Link", "PropertyPacker.Message.ExecutionTime.Name", resourcesProvider, metaData, "ExecutionTime");
            // All link metaclasses share one label set from registerLinkStringResources. "Pattern
            // Link" gets labels here although it has no display-name entry in
            // registStringResources.
            this.registerLinkStringResources("Aggregates Link", resourcesProvider, metaData);
            // Each call adds 23 labels for its metaclass. Fifteen link metaclasses are passed in,
            // in alphabetical order, which gives 15 × 23 = 345 registrations.
            this.registerLinkStringResources("Association Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Collaboration Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Communicates Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Dependency Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Extends Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Generalization Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Implementation Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Includes Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Note Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Object Flow", resourcesProvider, metaData);
            this.registerLinkStringResources("Pattern Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Return Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Supports Link", resourcesProvider, metaData);
            this.registerLinkStringResources("Transition", resourcesProvider, metaData);
            // All diagram metaclasses share one label set from registerDiagramStringResources.
            this.registerDiagramStringResources("Activity Diagram", resourcesProvider, metaData);
            // Eight diagram metaclasses each get seven labels, which gives 8 × 7 = 56
            // registrations. All eight keys also have display names in registStringResources.
            this.registerDiagramStringResources("Class Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("Package Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("Component Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("Deployment Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("Interaction Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("State Diagram", resourcesProvider, metaData);
            this.registerDiagramStringResources("Use Case Diagram", resourcesProvider, metaData);
        }
        
        /// <summary>
        /// Registers the full link label set for any link metaclass. Properties a link type does
        /// not have, such as transition fields on a dependency, are still registered under its key.
        /// </summary>
        private void registerLinkStringResources(string metaclass, ResourceExtensionProvider resourcesProvider, System.Reflection.Assembly assembly) {
            // The metaclass argument is forwarded unchanged to every call. A misspelled key from
            // the caller produces 23 labels under a key that no display name or viewmap uses.
            this.registerStringResource(metaclass, "PropertyPacker.Link.Name.Name", resourcesProvider, assembly, "$name");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Client.Name", resourcesProvider, assembly, "Client");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Supplier.Name", resourcesProvider, assembly, "Supplier");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Label.Name", resourcesProvider, assembly, "@label");
            // "@associationAsClass" is bound to the resource key ending in "Associated".
            this.registerStringResource(metaclass, "PropertyPacker.Link.Associated.Name", resourcesProvider, assembly, "@associationAsClass");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Stereotype.Name", resourcesProvider, assembly, "@stereotype");
            // The client and supplier ends each get role, cardinality and qualifier labels, six
            // entries in all, from CRole through SQualifier.
            this.registerStringResource(metaclass, "PropertyPacker.Link.CRole.Name", resourcesProvider, assembly, "@clientRole");
            this.registerStringResource(metaclass, "PropertyPacker.Link.CCardinality.Name", resourcesProvider, assembly, "@clientCardinality");
            this.registerStringResource(metaclass, "PropertyPacker.Link.CQualifier.Name", resourcesProvider, assembly, "@clientQualifier");
            this.registerStringResource(metaclass, "PropertyPacker.Link.SRole.Name", resourcesProvider, assembly, "@supplierRole");
            this.registerStringResource(metaclass, "PropertyPacker.Link.SCardinality.Name", resourcesProvider, assembly, "@supplierCardinality");
            this.registerStringResource(metaclass, "PropertyPacker.Link.SQualifier.Name", resourcesProvider, assembly, "@supplierQualifier");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Type.Name", resourcesProvider, assembly, "@link");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Directed.Name", resourcesProvider, assembly, "@directed");
            // From "$condition" on, the properties are transition and timing fields. They share
            // property names with Internal Transition and Message Link but use Link resource keys
            // here.
            this.registerStringResource(metaclass, "PropertyPacker.Link.Condition.Name", resourcesProvider, assembly, "$condition");
            this.registerStringResource(metaclass, "PropertyPacker.Link.EName.Name", resourcesProvider, assembly, "$event_name");
            this.registerStringResource(metaclass, "PropertyPacker.Link.EArg.Name", resourcesProvider, assembly, "$event_arguments");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Guard.Name", resourcesProvider, assembly, "$guard_condition");
            this.registerStringResource(metaclass, "PropertyPacker.Link.AExpression.Name", resourcesProvider, assembly, "$action_expression");
            this.registerStringResource(metaclass, "PropertyPacker.Link.SendClause.Name", resourcesProvider, assembly, "$send_clause");
            this.registerStringResource(metaclass, "PropertyPacker.Link.SendTime.Name", resourcesProvider, assembly, "$send_time");
            this.registerStringResource(metaclass, "PropertyPacker.Link.ReceiveTime.Name", resourcesProvider, assembly, "$receive_time");
            this.registerStringResource(metaclass, "PropertyPacker.Link.Constraint.Name", resourcesProvider, assembly, "$constraint");
        }

        /// <summary>
        /// Registers the shared diagram label set for one diagram metaclass.
        /// </summary>
        private void registerDiagramStringResources(string metaclass, Elrevia.Together.OpenAPI3.ModuleManager.Basics.ResourceExtensionProvider resourcesProvider, System.Reflection.Assembly assembly) {
            // "Alias", "Package" and "Stereotype2" are bare names. "$type", "$name" and
            // "$target_class" carry the "$" prefix, and "@stereotype" carries "@".
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Alias.Name", resourcesProvider, assembly, "Alias");
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Type.Name", resourcesProvider, assembly, "$type");
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Name.Name", resourcesProvider, assembly, "$name");
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Package.Name", resourcesProvider, assembly, "Package");
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Stereotype.Name", resourcesProvider, assembly, "@stereotype");
            // "Stereotype2" is registered next to "@stereotype", each under its own resource key,
            // so a diagram can show two separate stereotype labels.
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Stereotype2.Name", resourcesProvider, assembly, "Stereotype2");
            // "$target_class" is labelled only for diagram metaclasses in this module.
            this.registerStringResource(metaclass, "PropertyPacker.Diagram.Target.Name", resourcesProvider, assembly, "$target_class");
        }
        
        /// <summary>
        /// Forwards to the provider without a language argument. The six-argument overload below
        /// adds the language tag.
        /// </summary>
        protected void registerStringResource(string metaclass, string resource, ResourceExtensionProvider rp, Assembly asm, string propertyName) {
            // The provider call takes the assembly before the property name and no provider
            // argument. This wrapper only drops rp from the list and keeps the other values in the
            // same order.
            rp.registerStringResource(metaclass, resource, asm, propertyName);
        }
        
        /// <summary>
        /// The language argument is passed through as given, so a null or empty value reaches the
        /// provider unchanged. Every six-argument call in this class passes "vbnet".
        /// </summary>
        protected void registerStringResource(string metaclass, string resource, ResourceExtensionProvider rp, Assembly asm, string propertyName, string language) {
            // This has the same argument order as the five-argument wrapper, with the language
            // appended last.
            rp.registerStringResource(metaclass, resource, asm, propertyName, language);
        }
    }
}
