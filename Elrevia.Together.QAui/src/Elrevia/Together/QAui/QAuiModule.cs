/*
 * Module for the QA user interface. On install and on load alike, it loads a
 * QaActionExtensionProvider built with the group name Module.QAui into the extension manager.
 */
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.QAui.Actions;

namespace Elrevia.Together.QAui
{
	/// <summary>
	/// This is the QAui module implementation.
	/// </summary>
	public class QAuiModule : TogetherPlugin
	{
	    const string GROUP = "Module.QAui";

	    public QAuiModule()
		{
		}

		public override void OnPreload()
		{
		}

		public override void OnInstall()
		{
            ExtensionManagerAccess.Manager.Load(new QaActionExtensionProvider(GROUP));
        }

		public override void OnLoad()
		{
		    ExtensionManagerAccess.Manager.Load(new QaActionExtensionProvider(GROUP));
		}
	}
}
