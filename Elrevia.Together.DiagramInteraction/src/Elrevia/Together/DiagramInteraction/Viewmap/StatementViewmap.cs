/*
 * Creates a StatementShape for each statement element and sets its "StatementExpression" property
 * to a code-like header. The header is built from the entity's "StatementType" and
 * "StatementExpression" properties.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.DiagramBasics.Viewmap;

using Elrevia.Together.DiagramInteraction.Shapes;

namespace Elrevia.Together.DiagramInteraction.Viewmap
{
  public class StatementViewmap : BaseViewmap
  {
    #region construction

    public StatementViewmap()
    {
    }

    #endregion

    #region overriden methods

    protected override IElementShape createShape(IDiagramElement diagel)
    {
      return new StatementShape();
    }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      shape.setPropertyValue("StatementExpression", buildExpression(diagel));
    }

    #endregion

    #region inner methods

    /**
     * a statement expression is composed of [statement type][ statement expression ]
     */
    private string buildExpression( IDiagramElement diagel )
    {
      //statement type may be one of the cases below
      string type = diagel.getEntityProperty("StatementType");
      // The raw expression is placed inside a fixed keyword pattern that depends on the type.
      string expression = diagel.getEntityProperty("StatementExpression");
      string expr_ = "";

      // A null or unknown type matches no case and the empty expr_ is returned. The types "else",
      // "try", "finally" and "default" ignore the expression. Example: type "case" with expression
      // "1" gives "case 1:", and "do_while" with "x" gives "do while (x)".
      switch (type)
      {
        case "if": expr_ = "if (" + expression + ")"; break;
        case "else": expr_ = "else"; break;
        case "for": expr_ = "for (" + expression + ")"; break;
        case "foreach": expr_ = "foreach (" + expression + ")"; break;
        case "while": expr_ = "while (" + expression + ")"; break;
        case "do_while": expr_ = "do while (" + expression + ")"; break;
        case "try": expr_ = "try"; break;
        case "catch": expr_ = "catch (" + expression + ")"; break;
        case "finally": expr_ = "finally"; break;
        case "switch": expr_ = "switch (" + expression + ")"; break;
        case "case": expr_ = "case " + expression + ":"; break;
        case "default": expr_ = "default"; break;
      }//end switch
      return expr_;
    }

    #endregion
  }
}
