using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element DeferredEvent to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class DeferredEventData : NodeMetaData
  {
    /**
     *Constructor
     */
    public DeferredEventData()
      : base("Deferred Event")
    {
    }
  }
}
