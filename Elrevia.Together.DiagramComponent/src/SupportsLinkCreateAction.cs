/*
 * Creates "Dependency Link" elements stereotyped "supports". CanApply, Apply, CanAcceptSource and
 * CanAcceptDestination each add "@stereotype"="supports" to the context before calling the base.
 * The property is therefore present whichever of them runs first.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

class SupportsLinkCreateAction : BaseCreateLinkAction
{
    public SupportsLinkCreateAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : 
		base(initializer,"Dependency Link")
	{
	}
	
	public override bool CanApply(IActionContext context)
	{
        // The same call is repeated in every override, so none of them depends on another having
        // run before it.
        base.AddElementPropertyToContext(context, "@stereotype", "supports");
		return base.CanApply(context);
	}

	public override bool Apply(IActionContext context)
	{
        base.AddElementPropertyToContext(context, "@stereotype", "supports");
		return base.Apply(context);
	}

	public override bool CanAcceptSource(IActionContext context, Element participant)
	{
        base.AddElementPropertyToContext(context, "@stereotype", "supports");
		return base.CanAcceptSource(context,participant);
	}

	public override bool CanAcceptDestination(IActionContext context, Element participant)
	{
        base.AddElementPropertyToContext(context, "@stereotype", "supports");
		return base.CanAcceptDestination(context,participant);
	}
}
