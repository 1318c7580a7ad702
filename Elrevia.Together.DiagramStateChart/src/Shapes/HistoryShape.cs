/*
 * Draws a History node as a 30 by 30 circle showing a bold "H", which switches to "H*" when the
 * element's deep flag is set.
 */
using System;
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.DiagramGraf.Property;

namespace Elrevia.Together.DiagramStateChart.Shapes
{
  /**
   * This shape is used for History element in diagram.
   */
  public class HistoryShape : TopShape
  {
    private ScalableTextShape nameShape;
    /**
     * Constructor
     *
     */
    public HistoryShape() : base()
    {
      Style.NeedDropShadow = false;
      this.Insets = new Insets(0, 0, 0, 0);
      this.GeomFigure = new CircleFigure(false);
      this.setPreferredSize(new Size(30, 30));
      this.Size = new Size(30, 30);
      nameShape = new ScalableTextShape();
      nameShape.Style.FontSizeDiffPT = 4.0f;
      nameShape.Style.FontStyle = FontStyle.Bold;
      nameShape.Alignment = TextShape.CENTER_ALIGNMENT;
      nameShape.Text = "H";
      this.add(nameShape);
    }

    public override bool setPropertyValue(string propertyName, string propertyValue)
    {
      if ("$deep".Equals(propertyName))
      {
        // Only null or the exact string "False" keeps "H". The comparison is case-sensitive, so
        // "True", "false" or any other value shows "H*".
        nameShape.Text = propertyValue == null || bool.FalseString.Equals(propertyValue) ? "H" : "H*";
        // Returning true reports the property as handled, so "$deep" is not passed on to the base
        // shape.
        return true;
      }
      else
      {
        return base.setPropertyValue(propertyName, propertyValue);
      }
    }
  }
}
