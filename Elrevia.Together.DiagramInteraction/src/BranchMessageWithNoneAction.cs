/*
 * Detaches a branched message in a sequence diagram from its branch by calling
 * InteractionModelUtil.BranchMessageWithNone inside a model batch. IsApplicable allows only a
 * single subject, and when a diagram and a message are present, that diagram's ViewType must be
 * "Sequence". CanApply then requires a writable message that has a branching anchor and is the
 * last of that anchor's sorted branched messages. Apply hands the message to the batch and returns
 * the helper's boolean result.
 */
using System.Collections;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

internal class BranchMessageWithNoneAction : BaseDiagramAction
{
    public BranchMessageWithNoneAction(AbstractAction.ActionInitializer initializer)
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
        // With no diagram, or a subject that does not resolve to an entity, the view type is not
        // checked and the action stays applicable.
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
        if (!base.CanApply(context))
        {
            return false;
        }

        Entity msg = GetRealSubject(context);
        // Only the exact string "True" in ReadOnly blocks the action; a null or any other value
        // counts as writable.
        if (msg != null
            && !System.Boolean.TrueString.Equals(msg.getPropertyValue("ReadOnly")))
        {
            // The anchor id marks the message as part of a branch; a message without one has
            // nothing to detach.
            string mainMsgId = msg.getPropertyValue("branchingAnchorUid");
            if (mainMsgId == null)
            {
                return false;
            }

            Entity sourceMsg = msg.getModel().findElement(mainMsgId) as Entity;

            // Get the list of the branched messages.
            IList sortedList = InteractionModelUtil.GetSortedBranchedMessages(sourceMsg);
            // A null list skips the position check and the message is accepted. For branches A, B
            // and C in sorted order, only C passes.
            if (sortedList != null)
            {
                // Check if the message is not the last element of sortedList
                // If this is not the last element, then return false
                if (!sortedList[sortedList.Count - 1].Equals(msg))
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    public override bool Apply(IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null)
        {
            ModelTransactionHelper mth = ModelAccess.getInstance().getTransactionHelper();
            ModelBatch modelBatch = new ModelBatch(this.BranchWithNone);
            object[] parameters = new object[] { msg };
            // ExecuteBatchProcess returns object, so the cast relies on BranchWithNone yielding a
            // boolean.
            retVal = (bool)mth.ExecuteBatchProcess(modelBatch, parameters);
        }

        return retVal;
    }

    private object BranchWithNone(params object[] args)
    {
        return InteractionModelUtil.BranchMessageWithNone(args[0] as Entity);
    }
}
