/*
 * Branches a sequence-diagram message together with the message before it by calling
 * InteractionModelUtil.BranchMessageWithPrevious inside a model batch. IsApplicable uses the same
 * single-subject and Sequence-view rule as the detach action. CanApply and Apply work on the
 * diagram Reference itself rather than the resolved entity, and pass the context's diagram along
 * with it.
 */
using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

internal class BranchMessageWithPreviousAction : BaseDiagramAction
{
    public BranchMessageWithPreviousAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool IsApplicable(IActionContext context)
    {
        if (!StandardIsApplicable(context))
        {
            return false;
        }

        if (context.SubjectCount > 1)
        {
            return false;
        }

        ReferenceCollection refoList = context.Diagram;
        if (refoList != null)
        {
            Entity msg = GetRealSubject(context);
            if (msg != null)
            {
                string viewType = refoList.getPropertyValue("ViewType");
                if (!"Sequence".Equals(viewType))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override bool CanApply(IActionContext context)
    {
        bool retVal = false;

        Reference reference = context.Subject as Reference;
        // ReadOnly is read from the reference, not from its entity. An entity that already carries
        // a branchingAnchorUid is already a branch, so it is refused before the utility check
        // runs.
        if (reference != null
            && !Boolean.TrueString.Equals(reference.getPropertyValue("ReadOnly"))
            && reference.getEntity().getPropertyValue("branchingAnchorUid") == null)
        {
            retVal = InteractionModelUtil.CanBranchMessage(reference, context.Diagram);
        }

        return retVal;
    }

    public override bool Apply(IActionContext context)
    {
        bool retVal = false;

        Reference reference = context.Subject as Reference;
        if (reference != null)
        {
            ModelTransactionHelper mth = ModelAccess.getInstance().getTransactionHelper();
            ModelBatch modelBatch = new ModelBatch(this.BranchWithPrevious);
            // The argument order must match BranchWithPrevious, which reads the reference from
            // slot 0 and the diagram from slot 1.
            object[] parameters = new object[] { reference, context.Diagram };
            retVal = (bool)mth.ExecuteBatchProcess(modelBatch, parameters);
        }

        return retVal;
    }

    private object BranchWithPrevious(params object[] args)
    {
        return InteractionModelUtil.BranchMessageWithPrevious(args[0] as Reference, args[1] as ReferenceCollection);
    }
}
