using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element InternalTransition to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class InternalTransitionData : NodeMetaData
  {
    /**
     *Constructor
     */
    public InternalTransitionData()
      : base("Internal Transition")
    {
    }
  }
}
