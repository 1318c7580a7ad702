/*
 * Once the action has run, rebuilds the diagram whose model is the context's subject, looked up by
 * unique-name ID. This happens only when the subject is a reference collection.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class RebuildDiagramAction : BaseDiagramAction
	{
		public RebuildDiagramAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override void PostApply(IActionContext context)
		{
			ReferenceCollection outerDiag = context.Subject as ReferenceCollection;
			if(outerDiag != null)
			{
				DiagramManagerAccess.Manager.rebuildDiagram(outerDiag.getUniqueName().getID());
				// DoEvents processes pending window messages before control returns.
				System.Windows.Forms.Application.DoEvents();
			}
		}
	}
}
