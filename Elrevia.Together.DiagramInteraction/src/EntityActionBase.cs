/*
 * Base for actions that work on a message's entity. IsApplicable needs the standard checks, a
 * diagram, a resolvable subject and an activation object for it. CanApply only needs that entity
 * not to be marked read-only.
 */
using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal abstract class EntityActionBase : BaseDiagramAction
{
    public EntityActionBase(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool IsApplicable(IActionContext context)
    {
        bool retVal = false;

        if (this.StandardIsApplicable(context))
        {
            ReferenceCollection refCol = context.Diagram;
            if (refCol != null)
            {
                Entity msg = GetRealSubject(context);
                if (msg != null)
                {
                    // Without an activation object for the message, the action is not applicable.
                    retVal = MethodSignatureRegex.GetActivationObject(msg) != null;
                }
            }
        }

        return retVal;
    }

    public override bool CanApply(IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null
            && !Boolean.TrueString.Equals(msg.getPropertyValue("ReadOnly")))
        {
            retVal = true;
        }

        return retVal;
    }
}
