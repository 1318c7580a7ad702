/*
 * Holds the string keys the component diagram toolbox uses. One struct lists small-image resource
 * names for creating a component, subsystem, component interface and supports link, plus the
 * component diagram. The other lists toolbox text keys for the same four elements.
 */
using Elrevia.Together.Kernel;
using Elrevia.Together.Model;
using Elrevia.Together.Model.Diagrams;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Basics;
using Elrevia.Together.OpenAPI3.Properties;

namespace Elrevia.Together.DiagramComponent.Actions {
    /// <summary>
    /// DiagramModule.Startup passes these names to registerResource as SMALL_GIF entries, so a
    /// changed value must still match an existing image resource.
    /// </summary>
    public struct ComponentDiagramSmallImages {
        public const string CREATE_COMPONENT = "tb_component16";
        public const string CREATE_SUBSYSTEM = "tb_subsystem16";
        public const string CREATE_COMPONENT_INTERFACE = "tb_component_interface16";
        public const string CREATE_COMPONENT_DIAGRAM = "component_diagram16";
        public const string CREATE_SUPPORTS_LINK = "tb_supports_link16";
    }
    /// <summary>
    /// Because these are const strings, each value is compiled into every caller, and those callers
    /// must be rebuilt after a change.
    /// </summary>
    public struct ComponentDiagramToolboxText {
        public const string CREATE_COMPONENT = "tb_text_create_component";
        public const string CREATE_SUBSYSTEM = "tb_text_create_subsystem";
        public const string CREATE_COMPONENT_INTERFACE = "tb_text_create_interface";
        public const string CREATE_SUPPORTS_LINK = "tb_text_create_supports_links";
    }
}
