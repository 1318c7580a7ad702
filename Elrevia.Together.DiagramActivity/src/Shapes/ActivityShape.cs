/*
 * Builds the shape drawn for an Activity node. The shape has an arc-rectangle figure, a stereotype
 * label, a name label and two compartments, one for Internal Transition and one for Deferred Event
 * elements. Each compartment is registered as the container for the metaclass of the same name, so
 * child elements of those kinds land in the matching compartment.
 */
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramActivity.Shapes
{
  public class ActivityShape : Elrevia.Together.DiagramBasics.Shapes.Node.NamedStereoTopShape
  {
    private Elrevia.Together.DiagramBasics.Shapes.Node.ExpandableShape _DeferredEventsShape;
    private Elrevia.Together.DiagramBasics.Shapes.Node.ExpandableShape _InternalTransitionsShape;

    public ActivityShape() : base()
    {
      // The figure decides the outline; the compartments and labels are laid inside it.
      this.GeomFigure = new ArcRectFigure();
      // The metaclass name given here matches the one used in registerElementContainer below and
      // in the Activity metadata's child list.
      _InternalTransitionsShape = new CompartmentShape("Internal Transition",false);
      this._InternalTransitionsShape.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
      this._InternalTransitionsShape.LabelShape.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("ActivityShape.InternalTransitions");
      // Compartments start hidden; AutoVisible is set so the base shape can control their
      // visibility later.
      this._InternalTransitionsShape.Visible = false;
      this._InternalTransitionsShape.AutoVisible = true;
      _DeferredEventsShape = new CompartmentShape("Deferred Event",false);
      this._DeferredEventsShape.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
      this._DeferredEventsShape.LabelShape.Text = ResourcesAccess.ResManager.CallerResourceProvider().GetString("ActivityShape.DeferredEvents");
      this._DeferredEventsShape.Visible = false;
      this._DeferredEventsShape.AutoVisible = true;
      // Children are added in this order, which is the order the shape holds them: stereotype,
      // name, internal transitions, deferred events.
      this.add(this.StereotypeShape);
      this.add(this.NameLabelShape);
      this.add(_InternalTransitionsShape);
      this.add(_DeferredEventsShape);
      // Each container is keyed by a metaclass name, so an Internal Transition child goes to the
      // first compartment and a Deferred Event child to the second.
      this.registerElementContainer(_InternalTransitionsShape , "Internal Transition");
      this.registerElementContainer(_DeferredEventsShape, "Deferred Event");
    }//constr
  }//class
}
