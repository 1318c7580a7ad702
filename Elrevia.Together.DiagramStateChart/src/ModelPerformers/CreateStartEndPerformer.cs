using Elrevia.Together.ModelBasics.DesignPerformers;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    * This class provide create Start/End state element handling logic.
    */
  public class CreateStartEndPerformer : DMCreateNodePerformer
  {
  }
}
