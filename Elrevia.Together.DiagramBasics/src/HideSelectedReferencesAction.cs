/*
 * Hides the elements selected in the active diagram, as an action that takes several subjects at
 * once. Apply reads the selection from the diagram manager's active diagram and saves false as
 * each element's reference visibility through DesignPropUtil. It reports a failure only after
 * every element has been tried.
 */
using System;
using System.Collections.Generic;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class HideSelectedReferencesAction : BaseDiagramAction
{
    public HideSelectedReferencesAction(ActionInitializer initializer)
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

    #region Apply(IActionContext)
    /// <summary>
    /// Hides every element selected in the active diagram by saving false as its reference
    /// visibility; the subjects in the context are not used. Always returns false.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        bool retval = false;
        // Holds only the first exception raised by a per-element save, so one failing element does
        // not stop the rest from being hidden.
        System.Exception failure = null;
        try
        {
            IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
            if (null != diagram)
            {
                System.Collections.ICollection selection = diagram.DiagramSelection.SelectedDiagramElements;

                // A null or empty selection skips the loop, leaves failure null and returns
                // without error.
                if (null != selection && selection.Count > 0)
                {
                    foreach (IDiagramElement diagramElement in selection)
                    {
                        try
                        {
                            DesignPropUtil.SaveReferenceVisibility(
                                diagramElement.ElementReference, false);
                        }
                        catch (System.Exception e)
                        {
                            // Later exceptions are dropped; only the first becomes the inner
                            // exception.
                            if (null == failure)
                            {
                                failure = e;
                            }
                        }

                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
        // The throw sits outside the try, so it reaches the caller after all elements were tried;
        // with three selected and the second failing, the first and third still get false saved.
        if (null != failure)
        {
            throw new InvalidOperationException("Could not hide all selected elements.", failure);
        }
        return retval;
    }
    #endregion
}
