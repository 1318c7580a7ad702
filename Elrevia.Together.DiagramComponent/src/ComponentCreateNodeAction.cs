/*
 * Node-creation action whose IsApplicable adds one rule to the base check: the context subject
 * must be present and must not be a Component with stereotype "interface".
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

class ComponentCreateNodeAction : BaseCreateNodeAction
{
	public ComponentCreateNodeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, string metaclass)
		: base(initializer, metaclass)
	{
		;
	}

	public override bool IsApplicable(IActionContext context)
	{
		bool isTrue = false;
		if(base.IsApplicable(context))
		{
			Element elem;
			elem = context.Subject;
			if(elem != null)
			{
				// The two negations together refuse only a component interface subject; every
				// other subject passes.
				if (!("Component".Equals(elem.getUniqueName().getMetaclass())) ||
						!("interface".Equals(elem.getPropertyValue("@stereotype"))))
					isTrue = true;
			}
		}
		return isTrue;
	}
}
