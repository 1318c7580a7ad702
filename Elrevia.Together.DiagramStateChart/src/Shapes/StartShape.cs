/*
 * Draws the Start State as a plain ellipse held at exactly 20 by 20 pixels: minimum, maximum and
 * current sizes are equal and resizing is turned off.
 */
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using System.Drawing;

namespace Elrevia.Together.DiagramStateChart.Shapes
{
  /**
   * This shape is used for Start State element in diagram.
   */
  public class StartShape : TopShape
  {
    /**
     * Constructor
     */
    public StartShape()
      : base()
    {
      this.GeomFigure = new EllipseFigure();
      this.setMaximumSize(new Size(20, 20));
      this.setMinimumSize(new Size(20, 20));
      this.Size = new Size(20, 20);
      this.Resizable = false;
    }
  }
}
