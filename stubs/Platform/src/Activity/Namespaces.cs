// Namespaces the activity folder imports without using any type from them; each holds a marker
// so that the namespace exists in the platform assembly.
namespace Elrevia.Together.OpenAPI3.Model.Logic { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Diagram.Shape.DiagramGDE { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Inspector.Service { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.PropertyInspector { internal class NamespaceMarker { } }
