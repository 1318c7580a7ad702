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
  public class HistoryViewmap : BaseViewmap
  {
    /**
     *Constructor
     */
    public HistoryViewmap()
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
      return new HistoryShape();
    }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      // The raw deep value is passed on; HistoryShape decides between H and H*.
      shape.setPropertyValue("$deep", diagel.getEntityProperty("$deep"));
    }
  }
}
