/*
 * Zooms the active diagram view out once the action has run. The context is not used, and nothing
 * happens when no diagram view is active.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ZoomOutAction : BaseDiagramAction
	{
		public ZoomOutAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override void PostApply(IActionContext context)
		{
			IDiagramView activeView = DiagramManagerAccess.Manager.ActiveDiagramView;
			if(activeView != null)
			{
				activeView.zoomOut();
			}
		}
	}
}
