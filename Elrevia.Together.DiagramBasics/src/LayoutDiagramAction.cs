using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Utils;
using System.Windows.Forms;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

/// <summary>
/// Lays out the active diagram.
/// </summary>
internal class LayoutDiagramAction : BaseDiagramAction
{
    public LayoutDiagramAction(ActionInitializer initializer)
        : base(initializer)
    {
    }

    /// <summary>
    /// Always returns false, and any exception is swallowed; the progress indicator
    /// and wait cursor are cleared once the layout has been attempted.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        bool retval = false;
        try
        {
            IDiagram diagram = DiagramManagerAccess.Manager.
              ActiveDiagram;
            if (null != diagram)
            {
                // Show progress indicator.
                IIdeProgress progress = IdeCoreAccess.IdeProgressIndicator.
                  Start(false, 1, null, 0, true);

                progress.Label = ResourcesAccess.ResManager.CoreResourceProvider().GetString(
                  "PI.Layout");
                // Lets the UI paint the progress label before the layout blocks the thread.
                Application.DoEvents();

                // Call the standard layout algorithm.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                if (view != null)
                {
                    view.Cursor = Cursors.WaitCursor;
                }
                try
                {
                    diagram.layout();
                }
                finally
                {
                    // Clear the progress indicator.
                    progress.Stop();

                    if (view != null)
                    {
                        view.Cursor = Cursors.Default;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return retval;
    }
}
