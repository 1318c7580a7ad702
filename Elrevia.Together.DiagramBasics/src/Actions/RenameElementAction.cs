/*
 * Starts in-place renaming of the context's subject, in the model view tree or on a diagram
 * depending on where the action was invoked. IsApplicable allows reference collections only in the
 * browser area and every other entity anywhere. CanApply rejects library elements. Apply only
 * returns true, and PostApply checks out the project for the element before opening the matching
 * editor.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class RenameElementAction : BaseDiagramAction
	{
		private static readonly ActionUseArea ModelViewUseArea = ActionUseArea.Browser;

		private static readonly ActionUseArea DiagramUseArea = ActionUseArea.Diagram;

		public RenameElementAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool IsApplicable(IActionContext context)
		{
			bool result = false;
			if (context != null && base.StandardIsApplicable(context))
			{
				Entity entity = this.GetEntity(context.Subject);
				if (entity is ReferenceCollection)
				{
					// Example: a ReferenceCollection invoked from the diagram area gives false,
					// while the same subject invoked from the browser gives true.
					if (context.UseArea == ModelViewUseArea)
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		public override bool CanApply(IActionContext context)
		{
			bool result = false;
			Element element = context.Subject;
			if (element != null)
			{
				result = !(Elrevia.Together.InternalAPI.Util.LibraryUtils.IsLibraryElement(element));
			}
			return result;
		}

		public override bool Apply(IActionContext context)
		{
			return true;
		}

		public override void PostApply(IActionContext context)
		{
			Element element = context.Subject;
			if (element != null)
			{
				var service = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.IDEInterop.IIdeService)) as Elrevia.Together.InternalAPI.IDEInterop.IIdeService;
				bool status = service.CheckOutProjectFor(element);
				// If the checkout fails, no editor opens.
				if (status)
				{
					if (context.UseArea == ModelViewUseArea)
					{
						Elrevia.Together.OpenAPI3.ModelView.IModelView es = Elrevia.Together.OpenAPI3.ModelView.ModelViewAccess.GetInstance();
						if(es != null)
						{
							es.ModelViewTree.EditNode(element.getUniqueName().getID());
						}
					}
					else
					{
						// Any use area other than browser or diagram opens no editor.
						if (context.UseArea == DiagramUseArea)
						{
							ReferenceCollection rc = context.Diagram;
							if(rc != null)
							{
								// The diagram ID and the element ID together tell the in-place
								// editor which shape to edit.
								Elrevia.Together.DiagramBasics.Util.InplaceEditorManager.Instance.ShowInplaceEditor(rc.getUniqueName().getID(), element.getUniqueName().getID());
							}
						}
					}
				}
			}
		}
	}
}
