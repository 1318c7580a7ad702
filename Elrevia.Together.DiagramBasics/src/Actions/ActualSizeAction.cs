/*
 * Sets the active diagram view to its actual size when the action is applied. Nothing happens if
 * no diagram view is active.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ActualSizeAction : BaseDiagramAction
	{
		public ActualSizeAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			// The view comes from the diagram manager rather than from the context, so the action
			// works on whichever view is active.
			IDiagramView activeDiagramView = DiagramManagerAccess.Manager.ActiveDiagramView;
			if(activeDiagramView != null)
			{
				activeDiagramView.setActualSize();
			}
			return result;
		}
	}
}
