using Elrevia.Together.DiagramStateChart.Shapes;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;


namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  /**
   * This is the class that deals with the 
   * generation of the GraphicalElement (shape) from the Element (model)
   */
  public class StartViewmap : BaseViewmap
  {
    /**
     *Constructor
     */
    public StartViewmap()
      : base()
    {
    }

    /**
     * This method create the diagram graphical element.
     *
     * @return the IElementShape for Diagram element
     */
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      // The Start State shape takes no element properties here.
      return new StartShape();
    }
  }
}
