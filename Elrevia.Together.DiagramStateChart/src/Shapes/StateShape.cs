/*
 * Draws a State as a rounded rectangle. It stacks the stereotype, the name, a hidden explanation
 * compartment, compartments for internal transitions and deferred events, a separator, and a
 * free-layout area for nested elements. The content area and both compartments are registered as
 * element containers. The compartments are registered under "Internal Transition" and "Deferred
 * Event", the same names StateData lists as State children. The explanation text arrives through
 * setPropertyValue and can also be edited in place.
 */
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramStateChart.Shapes
{
  /**
   * This shape is used for State element in diagram.
   */
  public class StateShape : NamedStereoTopShape
  {
    private MultiTextShape txtexplanation;
    private ExpandableShape explanationShape;
    private LineSeparatorShape separator;
    private ExpandableShape internalTransitionShape;
    private ExpandableShape deferredEventShape;

    /**
     * Constructor
     *
     */
    public StateShape()
      : base()
    {
      // State type symbol
      this.GeomFigure = new RoundRectFigure();

      txtexplanation = new MultiTextShape();
      txtexplanation.Style = StyleFactory.Instance.createMultiTextStyle();

      separator = new LineSeparatorShape();

      // The explanation compartment starts hidden and does not expand on its own; setPropertyValue
      // shows it only once there is text.
      explanationShape = new ExpandableShape(true, true);
      explanationShape.AutoExpand = false;
      explanationShape.Visible = false;
      explanationShape.LabelShape.Style = StyleFactory.Instance.createExplanationStyle();
      explanationShape.LabelShape.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("StateShape.Explanation");
      explanationShape.addToContent(txtexplanation);

      internalTransitionShape = new CompartmentShape("Internal Transition", true);
      internalTransitionShape.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
      internalTransitionShape.LabelShape.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("StateShape.InternalTransitions");
      internalTransitionShape.Visible = false;
      internalTransitionShape.AutoVisible = true;

      deferredEventShape = new CompartmentShape("Deferred Event", true);
      deferredEventShape.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
      deferredEventShape.LabelShape.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("StateShape.DeferredEvents");
      deferredEventShape.Visible = false;
      deferredEventShape.AutoVisible = true;

      this.add(this.StereotypeShape);
      this.add(this.NameLabelShape);

      this.add(explanationShape);
      this.add(internalTransitionShape);
      this.add(deferredEventShape);
      this.add(separator);

      // make content shape for rounded-rectagle-shape
      this.ContentShape = new ContainerNodeShape();
      this.ContentShape.LayoutManager = new XYLayout();
      this.add(this.ContentShape);

      this.registerElementContainer(this.ContentShape);
      this.registerElementContainer(internalTransitionShape, "Internal Transition");
      this.registerElementContainer(deferredEventShape, "Deferred Event");

      // make the explanation shape able to edit
      IShapeInplace inplace = new PropertyShapeInplace(explanationShape, "TextArea", "$explanation");
      // The in-place editor edits the "$explanation" attribute as a text area on the explanation
      // compartment, the same attribute that setPropertyValue displays.
      this.addShapeInplace(inplace);
    }


    public override bool setPropertyValue(string propertyName, string propertyValue)
    {
      switch (propertyName)
      {
        case "$explanation":
          // A null or empty value hides the compartment but leaves the previous text in
          // txtexplanation, which is replaced only when a new non-empty value arrives.
          if (propertyValue != null && propertyValue.Length != 0)
          {
            explanationShape.Visible = true;
            txtexplanation.Text = propertyValue;
          }
          else
          {
            explanationShape.Visible = false;
          }
          // Returning true marks "$explanation" as handled; every other property name falls
          // through to the base shape.
          return true;
      }
      return base.setPropertyValue(propertyName, propertyValue);
    }
  }
}
