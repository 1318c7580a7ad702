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
  public class EndViewmap : BaseViewmap
  {

    /**
     *Constructor
     */
    public EndViewmap()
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
      // The End State shape needs no properties from the element beyond what the base viewmap
      // sets.
      return new EndShape();
    }
  }
}
