using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element TransitionLink to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class TransitionLinkData : LinkMetaData
  {
    /**
     *Constructor
     */
    public TransitionLinkData()
      : base("Transition")
    {
    }
  }
}
