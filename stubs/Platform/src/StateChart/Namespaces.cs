// Namespaces the statechart and activity folders import without using any type from them; each
// holds a marker so that the namespace exists in the platform assembly.
namespace Elrevia.Together.OpenAPI3.DiagramGraf.Property { internal class NamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Relationships { internal class NamespaceMarker { } }
