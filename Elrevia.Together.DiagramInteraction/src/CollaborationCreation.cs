/*
 * Toolbox actions for interaction diagrams. Each create action adds one property to the action
 * context before handing off to its base create action. LinkToolboxState lets subclasses enable a
 * link tool depending on the diagram's ViewType. Collaboration link tools are enabled when
 * ViewType is missing or equals "Collaboration".
 */
using System;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

/// <summary>
/// An actor is created as an Object node tagged with the actor stereotype, not as a separate
/// metaclass.
/// </summary>
internal class ActorCreateNodeAction : BaseCreateNodeAction
{
	public ActorCreateNodeAction(AbstractAction.ActionInitializer initializer) : base(initializer, "Object")
	{
	}

	public override bool Apply(IActionContext context)
	{
		AddElementPropertyToContext(context, "@stereotype", "actor");
		return base.Apply(context);
	}
}

internal class LinkToolboxState : BaseCreateLinkAction, IToolboxActionState
{
	public LinkToolboxState(AbstractAction.ActionInitializer objInitializer, String sMetaclass) : base(objInitializer, sMetaclass)
	{
	}

	/// <summary>
	/// Gives true when there is no context or no diagram; only a present diagram is passed to
	/// CheckViewType.
	/// </summary>
	public bool IsEnabled(IActionContext context)
	{
		bool retval = true;
		if (context != null)
		{
			ReferenceCollection diagram = context.Diagram;
			if (diagram != null)
			{
				retval = CheckViewType(diagram);
			}
		}
		return retval;
	}

	protected virtual bool CheckViewType(ReferenceCollection diagram)
	{
		return true;
	}
}

internal class CollaborationLinkToolboxState : LinkToolboxState
{
	public CollaborationLinkToolboxState(AbstractAction.ActionInitializer objInitializer, String sMetaclass) : base(objInitializer, sMetaclass)
	{
	}
	
	protected override bool CheckViewType(ReferenceCollection diagram)
	{
		bool retval = false;
		string sViewType = diagram.getPropertyValue("ViewType");
		// A null ViewType counts as collaboration, so diagrams that lack the property still enable
		// these tools.
		retval = (sViewType == null || "Collaboration".Equals(sViewType));
		return retval;
	}
}

internal class AggregationLinkAction : CollaborationLinkToolboxState
{
	public AggregationLinkAction(AbstractAction.ActionInitializer initializer) : base(initializer, "Association Link")
	{
	}

	public override bool Apply(IActionContext context)
	{
		AddElementPropertyToContext(context, "@link", "aggregation");
		return base.Apply(context);
	}
}

internal class InteractionDiagramCreateAction : BaseCreateDiagramAction
{
	public InteractionDiagramCreateAction(AbstractAction.ActionInitializer initializer) : base(initializer, "Interaction Diagram")
	{
	}

	public override bool Apply(IActionContext context)
	{
		// Supplies the Collaboration ViewType value that CollaborationLinkToolboxState compares.
		AddElementPropertyToContext(context, "ViewType", "Collaboration");
		return base.Apply(context);
	}
}
