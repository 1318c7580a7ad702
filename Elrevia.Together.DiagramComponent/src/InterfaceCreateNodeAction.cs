/*
 * Creates a Component tagged with stereotype "interface" by adding that property to the context
 * before the base Apply; its applicability check comes from ComponentCreateNodeAction.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

class InterfaceCreateNodeAction:ComponentCreateNodeAction
{
	public InterfaceCreateNodeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer):
		base(initializer,"Component")
	{
		;
	}

	public override bool Apply(IActionContext context)
	{
		base.AddElementPropertyToContext(context,"@stereotype","interface");
		return base.Apply(context);
	}
}
