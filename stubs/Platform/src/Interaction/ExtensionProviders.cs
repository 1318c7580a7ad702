// Stands in for the platform's extension-provider interface: what a module registers under an
// extension type (actions, resources, diagrams, model, properties).
namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	public partial interface IExtensionProvider
	{
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class ExtensionProvider : Elrevia.Together.OpenAPI3.ModuleManager.IExtensionProvider
	{
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class DiagramExtensionProvider : Elrevia.Together.OpenAPI3.ModuleManager.IExtensionProvider
	{
	}
}
