using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


namespace Elrevia.Together.DiagramStateChart.ModelPerformers
{
  /**
    *Converts the Element End to Diagram Element. Default values for attributes, icons, tree, etc...
    */
  public class EndData : NodeMetaData
  {
    /**
     *Constructor
     */
    public EndData()
      : base("End State")
    {
      // End State gets no Transition entry, so nothing can leave it except a note link.
      this.addOutgoing("Note Link", new string[] { "Note" });
    }
  }
}
