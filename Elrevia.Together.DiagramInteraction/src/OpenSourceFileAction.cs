/*
 * Opens the source file of the entity a diagram element depends on. CanApply enables the action
 * only when MethodSignatureRegex resolves a dependency target for the real subject. PostApply
 * resolves that target again and hands it to the IDE service obtained from the service provider.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class OpenSourceFileAction : BaseDiagramAction
{
    public OpenSourceFileAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool CanApply(IActionContext context)
    {
        bool retval = false;

        Entity realSubject = GetRealSubject(context);

        if (realSubject != null)
        {
            Entity entity = MethodSignatureRegex.FindDependencyTarget(realSubject);
            retval = entity != null;
        }

        return retval;
    }

    public override void PostApply(IActionContext context)
    {
        Entity entity = GetRealSubject(context);

        if (entity != null)
        {
            Entity realEntity = MethodSignatureRegex.FindDependencyTarget(entity);

            if (realEntity != null)
            {
                // The as-cast yields null when the provider has no IIdeService, so the service
                // must be registered for the call below.
                Elrevia.Together.InternalAPI.IDEInterop.IIdeService idLinkTool = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.IDEInterop.IIdeService)) as Elrevia.Together.InternalAPI.IDEInterop.IIdeService;
                idLinkTool.OpenSourceFileFor(realEntity);
            }
        }
    }
}
