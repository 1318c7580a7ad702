// Stands in for the platform's diagram contracts named by the diagram folders: the interfaces and
// delegates of Elrevia.Together.OpenAPI3.Diagram.*, action hooks of AbstractAction, and enums.
namespace Elrevia.Together.OpenAPI3.Diagram
{
  public partial interface IDiagramGraphics {}
  public partial interface IDiagramService {}
  public partial interface IDiagram {}
  public partial interface ITool {}
  public partial interface IDiagramView {}
  public partial interface IToolFactory {}
  public partial interface IInplaceEditor {}
  public partial interface IDiagramOptionHandler {}
  public partial interface IDiagramOptionSetter {}
  public partial interface IDiagramSelection {}
  public partial interface IDiagramFilter {}
  public delegate void InplaceEventHandler(IInplaceEditor sender);
}
namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  public partial interface IShape {}
  public partial interface IShapeStyle {}
  public partial interface IElementShape {}
  public partial interface INodeShape {}
  public partial interface ILinkShape {}
  public partial interface IShapeInplace {}
  public partial interface ITextShape {}
  public partial interface ILinkDecoration {}
  public partial interface ILinkShapeStyle {}
  public partial interface IHandle {}
  public partial interface IShapeOperator {}
  public partial interface IShapeDecorator {}
  public partial interface IElementShapeContainer {}
  public partial interface IElementNodeShape {}
  public partial interface IElementLinkShape {}
  public partial interface IViewmap {}
  public partial interface INodeUpdater {}
  public partial interface ILinkUpdater {}
  public partial interface IElementUpdater {}
  public partial interface IDiagramUpdater {}
  public partial interface IElementSorter {}
  public enum DecoratorApplicability { Applicable, NotApplicable, Inapplicable }
  public partial class Insets {}
  public delegate void ShapeChangeHandler(IShape shape, int category);
  public delegate void ShapeRequestHandler(IShape shape, int request);
  public delegate void ShapeDisposeHandler(IShape shape);
  public delegate void StyleChangedHandler();
}
namespace Elrevia.Together.OpenAPI3.Diagram.Element
{
  public partial interface IDiagramElement {}
  public partial interface IDiagramNode : IDiagramElement {}
  public partial interface IDiagramLink : IDiagramElement {}
  public partial interface IDiagramOptions {}
  public partial interface IDiagramEventGroup {}
}
namespace Elrevia.Together.OpenAPI3.Undo { public partial interface IUndoContext {} }
namespace Elrevia.Together.OpenAPI3.Commands { public partial interface IUndoableCommand {} }
namespace Elrevia.Together.OpenAPI3.Diagram.Service {}
namespace Elrevia.Together.OpenAPI3.Diagram
{
  public enum DiagramDetail { Name, TypeName, VisibilityTypeName }
  public enum ClassDgrMemberFormat { UML, Java }
}
namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public abstract partial class AbstractAction
  {
    public virtual bool CanAcceptSource(IActionContext context, Element participant)
    {
      return true;
    }

    public virtual bool CanAcceptDestination(IActionContext context, Element participant)
    {
      return true;
    }

    /// <summary>
    /// Whether a checkable action shows as checked.
    /// </summary>
    protected virtual bool IsCheckedState(IActionContext context)
    {
      return false;
    }

    public bool IsChecked(IActionContext context)
    {
      return IsCheckedState(context);
    }

  }
}
