// Namespaces of the platform that the VB.NET module (LanguageSupport.VBNET) names in its using directives.
namespace Elrevia.Together.OpenAPI3.Model.Knowledge { internal class VBNETNamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.ModuleManager.FormatFile { internal class VBNETNamespaceMarker { } }
namespace Elrevia.Together.OpenAPI3.Model.Utils.Properties { internal class VBNETNamespaceMarker { } }
