/*
 * Zooms the active diagram view in once the action has run. The context is not used, and nothing
 * happens when no diagram view is active.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ZoomInAction : BaseDiagramAction
	{
		public ZoomInAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override void PostApply(IActionContext context)
		{
			IDiagramView activeView = DiagramManagerAccess.Manager.ActiveDiagramView;
			if(activeView != null)
			{
				activeView.zoomIn();
			}
		}
	}
}
