/*
 * Opens the show-hidden dialog for the context's subject on the related diagram. On OK, it saves
 * the visibility changes through DesignPropUtil: each element in the dialog's added list is saved
 * with false, and each removed one with true.
 */
using System;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.InternalAPI.UI.Choosers;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramBasics.Actions
{
	internal class ShowHiddenElementsAction : BaseDiagramAction
	{
		public ShowHiddenElementsAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer) : base(initializer)
		{
		}

		public override bool IsApplicable(IActionContext objContext)
		{
			bool result = false;
			if (base.IsApplicable(objContext))
			{
				Reference re = objContext.Subject as Reference;
				if(re != null)
				{
					// Any reference collection qualifies, even an empty one, while other
					// references qualify only when they have child references. CanApply then
					// requires child references in both cases.
					result = re is ReferenceCollection || re.references().hasMoreElements();
				}
			}
			return result;
		}

		public override bool CanApply(IActionContext objContext)
		{
			bool result = false;
			if (base.CanApply(objContext))
			{
				Reference r = objContext.Subject as Reference;
				if(r != null)
				{
					result = r.references().hasMoreElements();
				}
			}
			return result;
		}

		public override bool Apply(IActionContext context)
		{
			bool result = false;
			try
			{
				ReferenceCollection diagram = context.Diagram;
				if (diagram != null)
				{
					IDiagram relatedDiagram = DiagramManagerAccess.Manager.getDiagram(diagram.getUniqueName().getID());
					// If no diagram is found for the context's diagram model, no dialog is shown.
					if (relatedDiagram == null) return result;
					ShowHiddenDialog frame = new ShowHiddenDialog(relatedDiagram, context.Subject as Reference);
					System.Windows.Forms.DialogResult dlgResult = frame.ShowDialog();
					if (dlgResult == System.Windows.Forms.DialogResult.OK)
					{
						foreach (Reference r in frame.AddedElements())
						{
							DesignPropUtil.SaveReferenceVisibility(r, false);
						}
						foreach (Reference r in frame.RemovedElements())
						{
							DesignPropUtil.SaveReferenceVisibility(r, true);
						}
					}
					// The dialog is disposed after both OK and Cancel.
					frame.Dispose();
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
