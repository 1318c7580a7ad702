/*
 * Declares the string keys for component diagram properties: a property name for the component
 * type and one for the component stereotype. A separate struct holds the editor key used for the
 * stereotype property. All are const strings compiled into their callers.
 */
using Elrevia.Together.DiagramComponent.ModelPerformers;
using Elrevia.Together.Kernel;
using Elrevia.Together.Model;
using Elrevia.Together.Model.ObjectModel;
using Elrevia.Together.Model.Stereotype;
using Elrevia.Together.Model.StereotypeObject;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Properties.Basics;

namespace Elrevia.Together.DiagramComponent.Properties {
    public struct ComponentDiagramProperties {
        public const string COMPONENT_TYPE = "$property.component.type";
        public const string COMPONENT_STEREOTYPE = "$property.component.stereotype";
    }
    public struct ComponentDiagramPropertyEditors {
        public const string COMPONENT_STEREOTYPE = "$editor.component.stereotype";
    }
}
