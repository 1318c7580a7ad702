// Stands in for platform namespaces that the component, deployment and use case diagram folders
// import; each marker only makes the namespace exist in the platform assembly.
namespace Elrevia.Together.Kernel { internal class NamespaceMarker { } }
namespace Elrevia.Together.Model.Diagrams { internal class NamespaceMarker { } }
namespace Elrevia.Together.Model.ObjectModel { internal class NamespaceMarker { } }
namespace Elrevia.Together.Model.Stereotype { internal class NamespaceMarker { } }
namespace Elrevia.Together.Model.StereotypeObject { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Actions.Basics { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Common { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Diagram.Common { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Actions.AssistantActions { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Diagram { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Elements.Relation { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Reversible { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Properties.Basics { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Viewmap { internal class NamespaceMarker { } }
namespace Elrevia.Together.ModelBasics.Util { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Editors { internal class NamespaceMarker { } }
