/*
 * Declares the string identifiers for diagram actions. They cover creating each diagram kind,
 * creating nodes, members and links, and commands on an open diagram such as layout, routing,
 * zoom, printing and visibility. Each value is a lowercase string starting with "$". Many of the
 * constant names recur in DiagramActionSmallImages, DiagramToolboxText and
 * DiagramCreateActionPriorities. Those structs pair an action with an image key, a text key and a
 * priority, and nothing but matching names ties them together. Adding or renaming an action here
 * may therefore need matching entries there.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// A struct used only to hold constants; it has no instance state. Because the members are
    /// const, C# copies their values into every assembly that references them when that assembly is
    /// compiled. Changing a value here needs those assemblies rebuilt before they see the new
    /// string.
    /// </summary>
    public struct DiagramAction
    {
        /// <summary>
        /// One identifier per diagram kind. DiagramCreateActionPriorities gives these eight
        /// priorities 50 to 57, in a different order from the declarations here.
        /// </summary>
        public const string CREATE_CLASS_DIAGRAM        ="$create_class_diagram";
        public const string CREATE_USECASE_DIAGRAM      = "$create_use_case_diagram";
        public const string CREATE_STATECHART_DIAGRAM   = "$create_statechart_diagram";
        public const string CREATE_ACTIVITY_DIAGRAM     = "$create_activity_diagram";
        public const string CREATE_COMPONENT_DIAGRAM    = "$create_component_diagram";
        public const string CREATE_DEPLOYMENT_DIAGRAM   = "$create_deployment_diagram";
        public const string CREATE_COLLABORATION_DIAGRAM= "$create_collaboration_diagram";
        public const string CREATE_SEQUENCE_DIAGRAM     = "$create_sequence_diagram";
        /// <summary>
        /// Node-creation identifiers follow: general elements, classifiers and their members, then
        /// use case, state, activity, component and deployment elements.
        /// </summary>
        public const string CREATE_NOTE                 = "$create_note";
        public const string CREATE_OBJECT               = "$create_object";
        public const string CREATE_NOTE_LINK            = "$create_note_link";
        public const string CREATE_PACKAGE              = "$create_package";
        public const string CREATE_CLASS                = "$create_class";
        public const string CREATE_INTERFACE            = "$create_interface";
        public const string CREATE_STRUCT               = "$create_struct";
        public const string CREATE_ENUM                 = "$create_enum";
        public const string CREATE_DELEGATE             = "$create_delegate";
        public const string CREATE_EVENT                = "$create_event";
        public const string CREATE_INDEXER              = "$create_indexer";
        public const string CREATE_MODULE               = "$create_module";
        public const string CREATE_OPERATION            = "$create_operation";
        /// <summary>
        /// The constant says procedure but the value says subroutine. At run time only the string
        /// exists, so renaming the constant changes no identifier, while editing the string does.
        /// </summary>
        public const string CREATE_PROCEDURE            = "$create_subroutine";
        public const string CREATE_DELEGATE_AS_FUNCTION = "$create_delegate_as_function";
        public const string CREATE_ATTRIBUTE            = "$create_attribute";
        public const string CREATE_PROPERTY             = "$create_property";
        public const string CREATE_ENUMVALUE            = "$create_enumvalue";
        public const string CREATE_ACTOR                = "$create_actor";
        public const string CREATE_USECASE              = "$create_usecase";
        public const string CREATE_SYSTEM_BOUNDARY      = "$create_system_boundary";
        public const string CREATE_EXTENSION_POINT      = "$create_extension_point";
        public const string CREATE_STATE                = "$create_state";
        public const string CREATE_START                = "$create_start";
        public const string CREATE_END                  = "$create_end";
        public const string CREATE_HISTORY              = "$create_history";
        public const string CREATE_HFORK                = "$create_hfork";
        public const string CREATE_VFORK                = "$create_vfork";
        public const string CREATE_INTERNAL_TRANSITION  = "$create_internal_transition";
        public const string CREATE_DEFERRED_EVENT       = "$create_deferred_event";
        public const string CREATE_ACTIVITY             = "$create_activity";
        public const string CREATE_DECISION             = "$create_decision";
        public const string CREATE_SIGNAL_RECEIPT       = "$create_signal_receipt";
        public const string CREATE_SIGNAL_SEND          = "$create_signal_send";
        /// <summary>
        /// As with CREATE_PROCEDURE, the value text (swimline) differs from the constant name. The
        /// string, not the name, is the identifier.
        /// </summary>
        public const string CREATE_SWIMLANE             = "$create_swimline";
        public const string CREATE_COMPONENT            = "$create_component";
        public const string CREATE_SUBSYSTEM            = "$create_subsystem";
        public const string CREATE_COMPONENT_INTERFACE  = "$create_component_interface";
        public const string CREATE_NODE                 = "$create_node";
        public const string CREATE_OBJECT_ACTOR         = "$create_object_actor";
        public const string CREATE_STATEMENT_BLOCK      = "$create_statement_block";
        /// <summary>
        /// None of the four _FOR_OBJECT identifiers has a counterpart in
        /// DiagramCreateActionPriorities. CREATE_CLASS, CREATE_INTERFACE, CREATE_STRUCT and
        /// CREATE_MODULE, which they mirror, do have one.
        /// </summary>
        public const string CREATE_CLASS_FOR_OBJECT     = "$create_class_for_object";
        public const string CREATE_INTERFACE_FOR_OBJECT = "$create_interface_for_object";
        public const string CREATE_STRUCT_FOR_OBJECT    = "$create_struct_for_object";
        public const string CREATE_MODULE_FOR_OBJECT    = "$create_module_for_object";
        /// <summary>
        /// From here through ADD_NEW_DIAGRAM the identifiers are commands on a diagram or its
        /// selection. Several have same-named priorities in DiagramSelectActionPriorities,
        /// DiagramLayoutActionPriorities, DiagramZoomActionPriorities and
        /// DiagramEditActionPriorities. OPEN_SOURCE, for example, has select priority 2.
        /// </summary>
        public const string OPEN_SOURCE                 = "$open_source";
        public const string PRINT                       = "$print";
        public const string SAVE_AS_IMAGE               = "$save_as_image";
        public const string DO_FULL_LAYOUT              = "$do_full_layout";
        public const string DO_ROUTE_ALL_LINKS          = "$do_route_all_links";
        public const string DO_ROUTE_SEL_LINKS          = "$do_route_sel_links";
        public const string DO_ROUTE_LINK               = "$do_route_link";
        public const string OPTIMIZE_ALL_SIZE           = "$optimize_all_size";
        public const string OPTIMIZE_SELECTED_SIZE      = "$optimize_selected_size";
        public const string ZOOM_IN                     = "$zoom_in";
        public const string ZOOM_OUT                    = "$zoom_out";
        public const string TO_ACTUAL_SIZE              = "$to_actual_size";
        public const string FIT_IN_WINDOW               = "$fit_in_window";
        public const string SHORTCUTS                   = "$shortcuts";
        public const string DELETE_FROM_VIEW            = "$delete_from_view";
        public const string PASTE_SHORTCUT              = "$paste_shortcut";
        public const string HYPERLINKS                  = "$hyperlinks";
        /// <summary>
        /// This is the only value here that uses a dot as separator; it extends the HYPERLINKS
        /// string with ".dynamic".
        /// </summary>
        public const string HYPERLINKS_DYNAMIC          = "$hyperlinks.dynamic";
        public const string IMPORT_CLASS                = "$import_class";
        public const string UNLINK_CLASS                = "$unlink_class";
        public const string UPDATE_DIAGRAM              = "$update_diagram";
        public const string HIDE                        = "$hide";
        public const string SHOW_HIDE                   = "$show_hide";
        public const string SELECT_ALL                  = "$select_all";  
        public const string ADD_NEW_DIAGRAM             = "$add_new_diagram";  
        /// <summary>
        /// Member-creation identifiers resume after the view commands. CREATE_CONSTRUCTOR (117) and
        /// CREATE_DESTRUCTOR (118) have create priorities, but CREATE_STATIC_CONSTRUCTOR has none.
        /// </summary>
        public const string CREATE_CONSTRUCTOR          = "$create_constructor";
        public const string CREATE_STATIC_CONSTRUCTOR   = "$create_static_constructor";
        public const string CREATE_DESTRUCTOR           = "$create_destructor";
        /// <summary>
        /// These are the link-creation identifiers. The first seven get priorities 500 to 560, in
        /// steps of 10, in DiagramCreateActionPriorities. Communicates, extend and include links
        /// have no priority there, and neither does CREATE_NOTE_LINK above.
        /// </summary>
        public const string CREATE_GENERALIZATION_LINK  = "$create_generalization_link";
        public const string CREATE_ASSOCIATION_LINK     = "$create_association_link";
        public const string CREATE_DEPENDENCY_LINK      = "$create_dependency_link";
        public const string CREATE_SUPPORTS_LINK        = "$create_supports_link";
        public const string CREATE_AGGREGATES_LINK      = "$create_aggregates_link";
        public const string CREATE_TRANSITION_LINK      = "$create_transition_link";
        public const string CREATE_OBJECTFLOW_LINK      = "$create_objectflow_link";
        public const string CREATE_COMMUNICATES_LINK    = "$create_communicates_link";
        /// <summary>
        /// These two values use the plural forms extends and includes, though the constant names
        /// are singular.
        /// </summary>
        public const string CREATE_EXTEND_LINK          = "$create_extends_link";
        public const string CREATE_INCLUDE_LINK         = "$create_includes_link";
        public const string LOLLYPOP                    = "$lollypop";
    }
}
