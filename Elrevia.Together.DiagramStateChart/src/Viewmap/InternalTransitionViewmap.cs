/*
 * Builds the one-line label of an internal transition from five element attributes and writes it
 * to the shape's "$name" property as name(args)[guard]/action^send. Each optional part appears
 * only when its value is non-empty.
 */
using System;

using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Resources;
using System.Text;


namespace Elrevia.Together.DiagramStateChart.Viewmap
{
  /**
   * This is the class that deals with the 
   * generation of the GraphicalElement (shape) from the Element (model)
   */
  public class InternalTransitionViewmap : MutableNodeViewmap
  {
    /**
     *Constructor
     */
    public InternalTransitionViewmap()
      : base()
    {
    }


    protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel)
    {
      String name = diagel.getEntityProperty("$name");
      String eventArguments = diagel.getEntityProperty("$event_arguments");
      String guardCondition = diagel.getEntityProperty("$guard_condition");
      String actionExpression = diagel.getEntityProperty("$action_expression");
      String sendClause = diagel.getEntityProperty("$send_clause");

      // A null name appends nothing, so the label can begin with one of the optional parts.
      StringBuilder nameList = new StringBuilder();
      nameList.Append(name);
      // For example, name "tick", arguments "n", guard "n>0", action "count()" and an empty send
      // clause give "tick(n)[n>0]/count()". A blank or whitespace-only part is dropped together
      // with its delimiter.
      if (!isEmpty(eventArguments))
      {
        nameList.Append("(");
        nameList.Append(eventArguments);
        nameList.Append(")");
      }
      if (!isEmpty(guardCondition))
      {
        nameList.Append("[");
        nameList.Append(guardCondition);
        nameList.Append("]");
      }
      if (!isEmpty(actionExpression))
      {
        nameList.Append("/");
        nameList.Append(actionExpression);
      }
      if (!isEmpty(sendClause))
      {
        nameList.Append("^");
        nameList.Append(sendClause);
      }

      shape.setPropertyValue("$name", nameList.ToString());
    }
    /// <summary>
    /// Null and whitespace-only strings both count as absent.
    /// </summary>
    private Boolean isEmpty(String s)
    {
      return (s == null) || s.Trim().Length == 0;
    }
  }
}
