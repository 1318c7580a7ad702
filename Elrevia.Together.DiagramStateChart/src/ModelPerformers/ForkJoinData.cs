using System;

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element Fork/Join to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class ForkJoinData : NodeMetaData
  {
    /**
     *Constructor
     */
    public ForkJoinData()
      : base("Synchronization Bar")
    {
      // Only the sync bar may send an Object Flow to an Object.
      this.addOutgoing("Transition",
                       new string[] { "State", "History", "End State", "Synchronization Bar" });
      // Lets a bar link back to itself with a transition.
      this.addSelfLink("Transition");
      this.addOutgoing("Object Flow", new string[] { "Object" });
      this.addOutgoing("Note Link", new string[] { "Note" });
    }
  }
}
