// Stands in for the platform's registration calls as the statechart and activity modules make
// them: element sorters per container and child kind, and icons per metaclass and view type.
namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using Elrevia.Together.InternalAPI.Diagram;
  using Elrevia.Together.OpenAPI3.Resources;

  public partial class DiagramExtensionProvider
  {
    /// <summary>data: the container kind, the child kind, the sorter.</summary>
    public virtual void addElementSorter(params object[] data) { DiagramRegistry.Add(DiagramRegistry.Sorters, data); }
  }

  public partial class ResourceExtensionProvider
  {
    /// <summary>An icon of one view type of a metaclass (key "metaclass|viewtype").</summary>
    public void registerResource(string name, string language, string viewtype, BitmapType type, string resourceName)
    {
      registerResource(viewtype == null ? name : name + "|" + viewtype, type, resourceName, language);
    }
  }
}
