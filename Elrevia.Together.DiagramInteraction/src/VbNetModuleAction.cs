/*
 * Restricts the Module creation action to projects whose $language is "vbnet". The base
 * applicability test must pass first, and then the nearest Project ancestor of the real subject is
 * checked.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class VbNetModuleAction : CreateInstanceAction
{
    public VbNetModuleAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Module")
    {
    }

    public override bool IsApplicable(IActionContext context)
    {
        bool check = false;

        if (base.IsApplicable(context))
        {
            Entity realSubj = GetRealSubject(context);
            Entity parent = ModelSearchHelper.FindParentByMetaclass(realSubj, "Project");
            // With no Project ancestor the action is not applicable; the language comparison is
            // exact and case-sensitive.
            if (parent != null)
            {
                string language = parent.getPropertyValue("$language");
                check = language == "vbnet";
            }
        }

        return check;
    }
}
