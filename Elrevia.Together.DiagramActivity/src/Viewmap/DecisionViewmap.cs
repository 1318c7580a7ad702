/*
 * Maps a Decision diagram element to a new DecisionShape, leaving property updates to the base
 * viewmap.
 */
using  Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.DiagramActivity.Shapes;

namespace Elrevia.Together.DiagramActivity.Viewmap
{
  public class DecisionViewmap : Elrevia.Together.DiagramBasics.Viewmap.BaseViewmap
  {
    public DecisionViewmap() : base()
    {      
    }

    ///overriden , creates DecisionShape.
    protected override IElementShape createShape(IDiagramElement diagel)
    {
      // A fresh shape is returned on every call, regardless of the element.
      return new DecisionShape();
    }
  }//class
}
