/*
 * Declares what a "State" element may hold and link to. It allows nine child kinds, including
 * nested states and the "Internal Transition" and "Deferred Event" entries that StateShape places
 * in its compartments. It also allows outgoing Transition and Note Link targets, and a Transition
 * from a state back to itself.
 */
using System;

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element State to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class StateData : NodeMetaData
  {
    /**
     *Constructor
     */
    public StateData()
      : base("State")
    {
      this.addChild("State");
      this.addChild("Start State");
      this.addChild("End State");
      this.addChild("History");
      this.addChild("Synchronization Bar");
      this.addChild("Object");
      this.addChild("Note");
      this.addChild("Internal Transition");
      this.addChild("Deferred Event");

      this.addOutgoing("Transition",
                       new string[] { "State", "History", "End State", "Synchronization Bar" });
      this.addOutgoing("Note Link", new string[] { "Note" });
      this.addSelfLink("Transition");
    }
  }
}
