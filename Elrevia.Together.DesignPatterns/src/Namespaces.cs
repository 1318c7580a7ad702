// Namespaces the pattern files name in using directives but take no type from; each holds one
// internal marker so that the directive resolves. The two DiagramBasics ones are not (yet) in the
// diagram framework (004).
namespace Elrevia.Together.DesignPatterns.Core.UI { internal static class NamespaceMarker { } }
namespace Elrevia.Together.DesignPatterns.InternalAPI.Utils { internal static class NamespaceMarker { } }
namespace Elrevia.Together.DiagramBasics.Shapes.Figure { internal static class NamespaceMarker { } }
namespace Elrevia.Together.DiagramBasics.Shapes.Style { internal static class NamespaceMarker { } }
