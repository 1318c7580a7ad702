/*
 * Re-routes links on the active diagram by calling routeLinks with null instead of an ID list. A
 * wait cursor is shown on the active view while routing runs. Nothing happens when no diagram is
 * active.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class RouteLinksAction : BaseDiagramAction
	{
		public RouteLinksAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			try
			{
				IDiagram activeDiagram = DiagramManagerAccess.Manager.ActiveDiagram;
				if(activeDiagram != null)
				{
					// DoEvents processes pending UI messages before the cursor changes and routing
					// starts.
					System.Windows.Forms.Application.DoEvents();
					IDiagramView activeDiagramView = DiagramManagerAccess.Manager.ActiveDiagramView;
					if(activeDiagramView != null)
					{
						activeDiagramView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					}
					activeDiagram.routeLinks(null);
					if(activeDiagramView != null)
					{
						activeDiagramView.Cursor = System.Windows.Forms.Cursors.Default;
					}
				}
			}
			catch (Exception ex)
			{
				// On failure the exception goes to the trace. The cursor is put back to default
				// here because the reset after routeLinks was skipped.
				System.Diagnostics.Trace.WriteLine(ex);
				IDiagramView activeDiagramView = DiagramManagerAccess.Manager.ActiveDiagramView;
				if(activeDiagramView != null)
				{
					activeDiagramView.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
			return result;
		}
	}
}
