/*
 * Maps a Swimlane diagram element to a new SwimLaneShape and, on update, copies the entity's name
 * and stereotype onto the shape.
 */
using  Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using System.Text;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramActivity.Shapes;

namespace Elrevia.Together.DiagramActivity.Viewmap
{
  public class SwimLaneViewmap : Elrevia.Together.DiagramBasics.Viewmap.BaseViewmap
  {
    public SwimLaneViewmap() : base()
    {      
    }

    ///overriden , creates SwimlaneShape.
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      // A fresh shape per call; the element is not consulted.
      return new SwimLaneShape();
    }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      shape.setPropertyValue("$name", GetSwimlaneNameStereotypeString(diagel));
      // The stereotype value is copied as read, null or empty included.
      shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
    }

    /// <summary>
    /// Despite the name, only the $name value is appended, so the result equals the entity's name.
    /// </summary>
    private string GetSwimlaneNameStereotypeString(IDiagramElement dElem){
      StringBuilder nameAndStereo = new StringBuilder();
      string name = dElem.getEntityProperty("$name");
      nameAndStereo.Append(name);
      return nameAndStereo.ToString();
    }
  }
}
