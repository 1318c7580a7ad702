using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.XMIExchange.Actions;

namespace Elrevia.Together.XMIExchange
{
	/// <summary>
	/// The XMI import/export module: loading it registers the action provider that offers the two
	/// commands.
	/// </summary>
	public class XMIModule : BaseModule, ITogetherPlugin
	{
		/// <summary>
		/// Output file chosen in the export dialog; it stays the default for later exports of the
		/// session.
		/// </summary>
		public static string sessionExportFileName = null;

		public XMIModule() : base("Module.XMIExchange")
		{
		}

		public void OnLoad()
		{
			Startup();
			ModuleManagerAccess.Manager.Load(this);
		}

		public void OnUnload()
		{
		}

		public void Install()
		{
			Setup();
			ModuleManagerAccess.Manager.Load(this);
		}

		public override void Setup()
		{
		}

		public override void Startup()
		{
			registerExtensionProvider("Module.ExtType.Action", new XMIActionsExtensionProvider());
		}
	}
}
