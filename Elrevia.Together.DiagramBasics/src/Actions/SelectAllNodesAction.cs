/*
 * Once the action has run, selects every node on the diagram whose model is the context's real
 * subject. This applies when that subject is a reference collection with a diagram found for its
 * ID.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class SelectAllNodesAction : BaseDiagramAction
	{
		public SelectAllNodesAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		/// <summary>
		/// Returning true declares that this action accepts a context with several subjects.
		/// </summary>
		public override bool CanProcessSeveralSubjects
		{
			get
			{
				return true;
			}
		}

		public override void PostApply(IActionContext context)
		{
			ReferenceCollection entity = this.GetRealSubject(context) as ReferenceCollection;
			if (entity != null)
			{
				// A null diagram for this ID leaves the selection unchanged.
				IDiagram diag = DiagramManagerAccess.Manager.getDiagram(entity.getUniqueName().getID());
				if(diag != null)
				{
					diag.DiagramSelection.selectAllNodes();
				}
			}
		}
	}
}
