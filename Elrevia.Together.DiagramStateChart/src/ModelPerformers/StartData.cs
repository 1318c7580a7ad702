using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element Start to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class StartData : NodeMetaData
  {
    /**
     *Constructor
     */
    public StartData()
      : base("Start State")
    {
      // The target list matches the one in StateData; keep the two in step when adding a node
      // kind.
      this.addOutgoing("Transition",
                       new string[] { "State", "History", "End State", "Synchronization Bar" });
      this.addOutgoing("Note Link", new string[] { "Note" });
    }
  }
}
