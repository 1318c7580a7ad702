/*
 * Gathers the distinct diagram names of all registered AbstractAction entries in first-seen order,
 * skipping other action types. It then adds one toolbox pane per name, each built from a
 * Toolbox-area context whose metaclass is that name.
 */
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

namespace Elrevia.Together.IDECoreImpl.Toolbox
{
	/// <summary>
	/// Builds one toolbox pane per diagram kind that registered actions name, during setup.
	/// </summary>
	internal abstract class ToolPaneBuilder
	{
		public static void Build()
		{
			if (ActionsAccess.ToolboxManager == null)
				ActionsAccess.ToolboxManager = new ToolboxManager();
			ArrayList diagrams = new ArrayList();
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			for (int i = 0; i < actions.Count; i++)
			{
				AbstractAction action = actions[i] as AbstractAction;
				if (action == null)
					continue;
				// Contains keeps each name once: two actions that both name one diagram give a
				// single pane.
				foreach (string diagram in action.Diagrams)
					if (!diagrams.Contains(diagram))
						diagrams.Add(diagram);
			}
			foreach (string diagram in diagrams)
			{
				ActionContext context = new ActionContext(ActionUseArea.Toolbox);
				context.DiagramMetaclass = diagram;
				ActionsAccess.ToolboxManager.AddPane(ActionsAccess.ToolboxManager.CreatePane(context, diagram));
			}
		}
	}
}
