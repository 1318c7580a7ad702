/*
 * Maps a Signal Receipt diagram element to a new SignalReceiptShape and copies the entity's name
 * onto the shape's $name property on update.
 */
using System.Text;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Logic;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.PropertyInspector;
using Elrevia.Together.OpenAPI3.Diagram.Shape.DiagramGDE;

using Elrevia.Together.DiagramActivity.Shapes;

namespace Elrevia.Together.DiagramActivity.Viewmap
{
  public class SignalReceiptViewmap : Elrevia.Together.DiagramBasics.Viewmap.BaseViewmap
  {
    public SignalReceiptViewmap() : base() { }

    protected override IElementShape createShape(IDiagramElement diagel)
    {
      // Created fresh per call; the element itself is not consulted.
      return new SignalReceiptShape();
    }
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      // Only $name is copied here; no stereotype is set on this shape.
      shape.setPropertyValue("$name", GetSignalReceiptNameStereotypeString(diagel));
    }

    /// <summary>
    /// Despite the name, only the $name value is appended, so the result is just the entity's name.
    /// </summary>
    private string GetSignalReceiptNameStereotypeString(IDiagramElement dElem)
    {
      StringBuilder nameAndStereo = new StringBuilder();
      string name = dElem.getEntityProperty("$name");
      nameAndStereo.Append(name);

      return nameAndStereo.ToString();
    }
  }
}
