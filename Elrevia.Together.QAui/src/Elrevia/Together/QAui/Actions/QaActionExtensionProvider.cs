/*
 * Registers the QA menu group and its four actions with the IDE: audit, metrics, showing the
 * results pane and reloading the last audit report.
 */
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace  Elrevia.Together.QAui.Actions
{
	/// <summary>
	/// QaActionExtensionProvider
	/// </summary>
	public class QaActionExtensionProvider: ActionExtensionProvider
	{
		public const string QA_GROUP = "$qa_dialog";

		/// <summary>
		/// ctro
		/// </summary>
		/// <param name="group"></param>
		internal QaActionExtensionProvider(string group) : base (group)
		{
			// QA_GROUP is the same id that each action's UI descriptor names as its group.
			AddActionGroup(new ActionGroup(QA_GROUP, 47));
			AddAction(new AuditAction(true));
			AddAction(new AuditAction(false));
			AddAction(new ShowViewAction());
			AddAction(new ShowAudits());
		}
	}
}
