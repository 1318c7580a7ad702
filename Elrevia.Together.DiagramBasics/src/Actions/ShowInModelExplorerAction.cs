/*
 * Selects the context's subject in the model view tree and then shows the model explorer. When the
 * tree is not showing diagram content, a plain reference is mapped to its entity's ID before the
 * selection is set.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ShowInModelExplorerAction : BaseDiagramAction
	{
		public ShowInModelExplorerAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool CanApply(IActionContext objContext)
		{
			bool canApply = false;
			if (base.CanApply(objContext))
			{
				Entity entity = this.GetRealSubject(objContext);
				if (entity != null)
				{
					// With diagram content shown, any real subject qualifies. Otherwise only
					// reference collections, or entities whose "$isSourceCode" property equals
					// "True", qualify.
					canApply = ((IModelElementTree)ModelViewAccess.GetInstance().ModelViewTree).ShowDiagramContent || (entity is ReferenceCollection || entity.getPropertyValue("$isSourceCode") == "True");
				}
			}
			return canApply;
		}

		public override void PostApply(IActionContext context)
		{
			Element refElement = context.Subject;
			if (refElement != null)
			{
				int id;
				// Reference collections keep their own ID even when diagram content is hidden.
				if (!((IModelElementTree)ModelViewAccess.GetInstance().ModelViewTree).ShowDiagramContent && refElement is Reference && !(refElement is ReferenceCollection))
				{
					id = ((Reference)refElement).getEntity().getUniqueName().getID();
				}
				else
				{
					id = refElement.getUniqueName().getID();
				}
				((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.SetSelection(id);
				var uis = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;
				uis.ShowModelExplorer(true);
			}
		}
	}
}
