/*
 * Deletes the selected diagram references as a single batch through the model transaction helper.
 * IsApplicable accepts a selection only when every non-null subject has its "Shortcut" property
 * equal to "True". CanApply also requires every Reference subject to belong to a reference
 * collection. Apply wraps run in a ModelBatch, and run deletes each Reference subject from the
 * enumerator passed to it.
 */
using System;
using System.Collections;

using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Browser;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.Properties;

/// <summary>
/// Deletes the selected references when all of them are shortcuts.
/// </summary>
internal class DeleteSelectedReferencesAction : BaseDiagramAction
{
    public DeleteSelectedReferencesAction(ActionInitializer initializer)
        : base(initializer)
    {
    }

    #region IsApplicable(IActionContext)
    public override bool IsApplicable(IActionContext context)
    {
        bool retval = false;
        // An empty selection is not applicable. A null element leaves the result unchanged, and
        // the loop stops at the first subject that is not a shortcut.
        if (context.SubjectCount > 0)
        {
            retval = true;
            IElementEnumerator elements = context.GetSubjects();
            // Enumerate all subjects.
            while (elements.MoveNext() && retval != false)
            {
                Element element = elements.CurrentElement;
                if (null != element)
                {
                    // bool.TrueString is "True" and this comparison is case-sensitive, so a value
                    // of "true" fails, and so does a value that is not a string.
                    retval = bool.TrueString.Equals(element.getPropertyValue(
                        "Shortcut"));
                }
            }
        }
        return retval;
    }
    #endregion

    public override bool CanApply(IActionContext context)
    {
        bool retval = false;
        if (context.SubjectCount > 0)
        {
            retval = true;
            IElementEnumerator elements = context.GetSubjects();
            // Enumerate all subjects.
            while (elements.MoveNext())
            {
                // Subjects that are not References are skipped, so they neither block nor allow
                // the action.
                if (((IEnumerator)elements).Current is Reference)
                {
                    Reference compartmentRef = ((IEnumerator)elements).Current as Reference;
                    ReferenceCollection parent = compartmentRef.getReferenceCollection();

                    if (parent == null)
                    {
                        retval = false;
                        break;
                    }
                }
            }
        }
        return retval;
    }


    #region Apply(IActionContext)
    public override bool Apply(IActionContext context)
    {
        //get the batchhelper of the modelelements
        ModelTransactionHelper helper = ModelAccess.getInstance().getTransactionHelper();

        //the batch is a class for all changes in the diagram
        ModelBatch batch = new ModelBatch(run);
        // The subject enumerator reaches run through this params array, and run reads it back as
        // arguments[0].
        object[] param = { context.GetSubjects() };
        //execute the changes
        helper.ExecuteBatchProcess(batch, param);

        return true;
    }

    private object run(params object[] arguments)
    {
        DeleteShortcut(arguments[0] as IElementEnumerator);
        return true;
    }

    public override bool CanProcessSeveralSubjects
    {
        get
        {
            return true;
        }
    }

    void DeleteShortcut(IElementEnumerator subjects)
    {
        while (subjects.MoveNext())
        {
            //delete every selected reference
            Reference compartment = subjects.Current as Reference;
            // Subjects that are not References are not deleted.
            if (compartment != null)
            {
                compartment.delete();
            }
        }
    }
    #endregion
}
