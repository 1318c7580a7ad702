using System;

using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramStateChart.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Text;


namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  /**
   * This is the class that deals with the 
   * generation of the GraphicalElement (shape) from the Element (model)
   */
  public class StateViewmap : BaseViewmap
  {
    /**
     *Constructor
     */
    public StateViewmap()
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
      return new StateShape();
    }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      // The name is passed through the composer; today it yields the bare name, or an empty string
      // when it is null.
      shape.setPropertyValue("$name", ComposeNameLabel(diagel));
      shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
      shape.setPropertyValue("$explanation", diagel.getEntityProperty("$explanation"));
      // Refreshes the compartment contents after the label and explanation are set.
      updateCompartmentStates(shape, diagel.ElementReference);
    }

    private String ComposeNameLabel(IDiagramElement diagel)
    {
      StringBuilder nameText = new StringBuilder();
      String name = diagel.getEntityProperty("$name");
      nameText.Append(name);

      return nameText.ToString();

    }
  }
}
