using System;

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element Diagram State Chart to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class DiagramStateChartData : DiagramMetaData
  {

    /**
     *Constructor
     */
    public DiagramStateChartData()
      : base("State Diagram")
    {
      // History, Internal Transition and Deferred Event are absent here, so they can only be
      // created inside a State.
      this.addChild("State");
      this.addChild("Start State");
      this.addChild("End State");
      this.addChild("Synchronization Bar");
      this.addChild("Object");
      this.addChild("Note");
    }
  }
}
