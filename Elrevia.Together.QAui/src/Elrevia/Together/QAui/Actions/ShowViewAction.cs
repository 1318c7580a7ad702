/*
 * Browser action that brings the QA results pane forward. It is offered only while that pane,
 * identified by the QA manager's AuditType, holds at least one entry.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.QAui.Actions;

namespace Elrevia.Together.QAui.Actions
{
	/// <summary>
	/// ShowViewAction
	/// </summary>
	internal class ShowViewAction : AbstractAction
	{
		/// <summary>
		/// ctro
		/// </summary>
		internal ShowViewAction()
		{
			// Unlike the other QA actions it derives directly from AbstractAction, so no language
			// or license check applies.
			ActionInitializer ai = CreateInitializer();
			Initialize(ai);
		}
		private ActionInitializer CreateInitializer()
		{
			// Only the browser use area is registered, so this action never shows in context or
			// diagram menus.
			ActionInitializer ai = new ActionInitializer();
			ActionUIDescriptor ad = new ActionUIDescriptor("$qa_dialog", 40);
			ad.SetUIResourceText(ActionUIResource.Text,QAResources.GetString("dcm_text_show_audit_view"),null);
			ad.SetUIResourceText(ActionUIResource.Description,QAResources.GetString("action_description_show_audit_view"),null);
			ai.UIDescriptor = ad;
			ai.Id="$show_audit_view";
			ai.Kind= ActionKind.Default;
			//actions use areas
			ai.UseAreas.Add( ActionUseArea.Browser);
			return ai;
		}

		/// <summary>
		/// Do nothing
		/// </summary>
		/// <param name="context">action context</param>
		/// <returns></returns>
		public override bool Apply(IActionContext context)
		{
			return true;
		}

		/// <summary>
		/// displays QA Result
		/// </summary>
		/// <param name="context">action context</param>
		public override void PostApply(IActionContext context)
		{
			MessagePaneManager.Instance.ActivatePane(null,QAManagerAccess.Manager.AuditType);
		}

		public override bool IsApplicable(IActionContext objContext)
		{
			// Both availability checks use the same test, so the action is visible exactly when it
			// can be applied.
			return (MessagePaneManager.Instance.GetSize(QAManagerAccess.Manager.AuditType) > 0);
		}

		public override bool CanApply(IActionContext context)
		{
			return (MessagePaneManager.Instance.GetSize(QAManagerAccess.Manager.AuditType) > 0);
		}
	}
}
