using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element History to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class HistoryData : NodeMetaData
  {
    /**
     *Constructor
     */
    public HistoryData()
      : base("History")
    {
      // Same transition targets as a State, plus a self transition, so History can route onward.
      this.addOutgoing("Transition",
                       new string[] { "State", "History", "End State", "Synchronization Bar" });
      this.addOutgoing("Note Link", new string[] { "Note" });
      this.addSelfLink("Transition");
    }
  }
}
