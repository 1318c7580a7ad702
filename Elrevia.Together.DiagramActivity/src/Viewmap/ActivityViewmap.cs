/*
 * Maps an Activity diagram element to its shape. createShape always returns a new ActivityShape,
 * whatever the element. updateCustomProperties copies the element's name and stereotype onto the
 * shape, then asks the base viewmap to refresh the compartment states for the referenced element.
 */
using System;
using System.Text;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Logic;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Diagram.Shape.DiagramGDE;
using Elrevia.Together.OpenAPI3.Inspector.Service;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.PropertyInspector;


using Elrevia.Together.DiagramActivity.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;

namespace Elrevia.Together.DiagramActivity.Viewmap
{
  public class ActivityViewmap : Elrevia.Together.DiagramBasics.Viewmap.BaseViewmap
  {
    public ActivityViewmap() : base() { }

    /// <summary>
    /// The element is not inspected; every Activity element gets the same shape layout.
    /// </summary>
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      return new ActivityShape();
    }
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      shape.setPropertyValue("$name", GetStateNameStereotypeString(diagel));
      shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
      // Uses the element's ElementReference, so the Internal Transition and Deferred Event
      // compartments reflect the model entity's current children.
      this.updateCompartmentStates(shape,diagel.ElementReference);
      return;
    }

    /// <summary>
    /// Despite the name, only the $name value is appended, so the result equals the entity's name;
    /// the stereotype is set separately above.
    /// </summary>
    private String GetStateNameStereotypeString(IDiagramElement dElem){
      StringBuilder nameAndStereo = new StringBuilder();
      String name = dElem.getEntityProperty("$name");
      nameAndStereo.Append(name);
      return nameAndStereo.ToString();
    }

  }
}
