/*
 * Builds the label of a deferred event from its name, arguments and condition, and writes it to
 * the shape's "$name" property in the form name(args)[condition]/defer.
 */
using System;

using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Text;


namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  /**
   * This is the class that deals with the 
   * generation of the GraphicalElement (shape) from the Element (model)
   */
  public class DeferredEventViewmap : MutableNodeViewmap
  {
    /**
     *Constructor
     */
    public DeferredEventViewmap()
      : base()
    {
    }

    protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel)
    {
      String eventName = diagel.getEntityProperty("$name");
      String eventArgs = diagel.getEntityProperty("$event_arguments");
      String guardCondition = diagel.getEntityProperty("$condition");

      StringBuilder node = new StringBuilder(eventName);
      // Null or whitespace-only parts are left out along with their brackets. For example, name
      // "timeout", arguments "t" and an empty condition give "timeout(t)/defer", and a null name
      // gives an empty start.
      if (!isEmpty(eventArgs))
      {
        node.Append("(");
        node.Append(eventArgs);
        node.Append(")");
      }
      if (!isEmpty(guardCondition))
      {
        node.Append("[");
        node.Append(guardCondition);
        node.Append("]");
      }
      node.Append("/defer");
      shape.setPropertyValue("$name", node.ToString());
    }

    private Boolean isEmpty(String s)
    {
      return (s == null) || s.Trim().Length == 0;
    }
  }
}
