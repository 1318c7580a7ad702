using Elrevia.Together.IDECoreImpl.Toolbox;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.IDECoreImpl
{
	/// <summary>
	/// Installs the IDE implementations of the output, progress and toolbox services once the IDE
	/// core is loaded, and refreshes the toolbox whenever the supported projects change.
	/// </summary>
	internal class StartupTasks : INotificationListener
	{
		public StartupTasks()
		{
			IdeCoreAccess.IdeOutput = new IdeOutputImpl();
			IdeCoreAccess.IdeProgressIndicator = new ProgressIndicatorImpl();
			ActionsAccess.ToolboxManager = new ToolboxManager();

			NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.SUPPORT, this);
		}

		public void Notify(NotificationEventArgs Args)
		{
			if (Args.Category == EVENT_CATEGORY.SUPPORT && SUPPORT_EVENTS.PROJECTS_CHANGED.Equals(Args.Message)
				&& Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance != null)
			{
				ActionsAccess.ToolboxManager.Refresh();
			}
		}

		public string Id
		{
			get { return ToString(); }
		}
	}
}
