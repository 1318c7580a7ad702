/*
 * Module named "Module.QAui" that contributes QA action extensions. Setup registers the action
 * provider. Startup registers an action provider as well and adds a resource extension provider.
 * AuditPlugin.OnLoad calls only Startup.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.QAui.Actions;

namespace Elrevia.Together.QAui
{
	public class QAuiModule : BaseModule
	{
		public QAuiModule () : base ("Module.QAui")
		{
		}

		public override void Setup ()
		{
			registerExtensionProvider ("Module.ExtType.Action", new QaActionExtensionProvider ());
		}

		public override void Startup ()
		{
			registerExtensionProvider ("Module.ExtType.Action", new QaActionExtensionProvider ());
			ResourceExtensionProvider resourceProvider = new ResourceExtensionProvider ();
			registerExtensionProvider ("Module.ExtType.Resource", resourceProvider);
		}
	}
}
