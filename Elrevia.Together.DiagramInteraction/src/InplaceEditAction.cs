/*
 * Opens the in-place editor for the selected element. Apply changes nothing and returns true, and
 * PostApply asks InplaceEditorManager to show the editor using the unique IDs of the diagram and
 * the element.
 */
using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.DiagramBasics.Util;

internal class InplaceEditAction : BaseDiagramAction
{
    public InplaceEditAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool CanApply(IActionContext context)
    {
        // The action is disabled when nothing is selected or when the ReadOnly property of the
        // subject is exactly "True".
        return context.Subject != null && !bool.TrueString.Equals(context.Subject.getPropertyValue("ReadOnly"));
    }

    public override bool Apply(IActionContext objContext)
    {
        return true;
    }

    public override void PostApply(IActionContext context)
    {
        Element elem = context.Subject;
        if (elem != null)
        {
            int diagramUID = context.Diagram.getUniqueName().getID();
            int elemUID = elem.getUniqueName().getID();
            InplaceEditorManager.Instance.ShowInplaceEditor(diagramUID, elemUID);
        }
    }
}
