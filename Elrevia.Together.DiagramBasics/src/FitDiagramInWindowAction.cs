using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.OpenAPI3.ModelView;

/// <summary>
/// This class is a presentation action and will fit the diagram in the window by changing 
/// the zoom level.
/// </summary>
internal class FitDiagramInWindowAction : BaseDiagramAction
{
    public FitDiagramInWindowAction(ActionInitializer initializer)
        : base(initializer)
    {
    }

    /// <summary>
    /// Runs in PostApply because it only changes the zoom of the active view; nothing happens
    /// without an open view.
    /// </summary>
    public override void PostApply(IActionContext context)
    {
        //get the actual diagram view
        IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
        //and fit it into the window
        if (view != null)
        {
            view.fitInWindow();
        }
    }
}
