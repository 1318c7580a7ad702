using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Utils;

/// <summary>
/// This class is a presentation action and resizes all shapes of the active diagram to 
/// their optimal size.
/// </summary>
internal class OptimizeAllShapeSizesAction : BaseDiagramAction
{
    public OptimizeAllShapeSizesAction(ActionInitializer initializer)
        : base(initializer)
    {
    }

    #region Apply(IActionContext)
    /// <summary>
    /// Returns false on every path; if the optimization throws, the cursor is reset and the
    /// exception is passed on.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        bool retval = false;
        try
        {
            IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
            if (null != diagram)
            {
                // During the transaction process the user will not be able to do any input,
                // Let the gui thread finish drawing again.
                Application.DoEvents();

                // Optimize the shape sizes.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                if (view != null)
                {
                    view.Cursor = Cursors.WaitCursor;
                }
                diagram.optimizeAllShapeSizes();

                if (view != null)
                {
                    view.Cursor = Cursors.Default;
                }
            }
        }
        catch (System.Exception)
        {
            IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
            if (view != null) view.Cursor = Cursors.Default;
            throw;
        }
        return retval;
    }
    #endregion
}

internal class OptimizeSelectedShapeSizesAction : BaseDiagramAction
{
    public OptimizeSelectedShapeSizesAction(ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool CanProcessSeveralSubjects
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Applies only when the subject's shape on the active diagram is resizable. This assumes the
    /// active diagram exists, implements IDiagramService and has a subject.
    /// </summary>
    public override bool IsApplicable(IActionContext context)
    {
        if (base.IsApplicable(context))
        {
            IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
            IDiagramElement compartment = (diagram as IDiagramService).getDiagramElement(
              context.Subject.getUniqueName().getID());
            if (null != compartment && null != compartment.Shape &&
              compartment.Shape.Resizable) return true;
        }
        return false;
    }


    #region Apply(IActionContext)
    public override bool Apply(IActionContext context)
    {
        bool retval = false;
        try
        {
            IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
            if (null != diagram)
            {
                // During the transaction process the user will not be able to do any input,
                // Let the gui thread finish drawing again.
                Application.DoEvents();

                // Optimize the sizes of the selected shapes.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                if (view != null)
                {
                    view.Cursor = Cursors.WaitCursor;
                }
                // Acts on the diagram's current selection rather than the context subjects.
                diagram.optimizeSelectedShapeSizes();

                if (view != null)
                {
                    view.Cursor = Cursors.Default;
                }
            }
        }
        catch (System.Exception)
        {
            IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
            if (view != null) view.Cursor = Cursors.Default;
            throw;
        }

        return retval;
    }
    #endregion
}
