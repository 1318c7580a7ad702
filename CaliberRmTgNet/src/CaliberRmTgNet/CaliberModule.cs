using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace CaliberRmTgNet
{
	/// <summary>
	/// The requirements plug-in: for a licensed user it registers the show-pane action and the
	/// performers that keep requirement links in step with the model, and creates the pane.
	/// </summary>
	public class CaliberModule : BaseModule, ITogetherPlugin
	{
		public CaliberModule() : base("Module.CaliberRmTgNet") { }

		public void OnLoad()
		{
			if (!LicenseGuard.IsLicensed())
				return;
			Start();
		}

		/// <summary>The start of a licensed user; the pane is created in its tool window, hidden until shown.</summary>
		internal void Start()
		{
			Startup();
			Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
			DteService.Instance().Dte((EnvDTE._DTE)ServiceProvider.Instance.GetService(typeof(EnvDTE._DTE)));
			object control = null;
			ActiveWindowHolder.Instance().ActiveWindow = DteService.Instance().Dte().Windows.CreateToolWindow(null, "CaliberRmTgNet.Control",
				StringResources.Instance().GetString("addin_title"), "{2caea9a0-af7c-463c-892f-fe9d94a36ed5}", ref control);
			CaliberControlAccess.Instance.Control = (Control)control;
		}

		public void OnUnload()
		{
			if (CaliberControlAccess.Instance.Control != null)
				CaliberControlAccess.Instance.Control.Shutdown();
			CaliberClient.GetInstance().Disconnect();
		}

		public void Install()
		{
			Setup();
		}

		public override void Startup()
		{
			registerExtensionProvider("Module.ExtType.Action", new CaliberActionExtensionProvider());
			ModelExtensionProvider modelExt = new ModelExtensionProvider();
			registerExtensionProvider("Module.ExtType.Model", modelExt);
			modelExt.addPerformer(PerformerCategory.CREATE, null, new PostCreatePerformer());
			modelExt.addPerformer(PerformerCategory.DELETE, null, new PreDeletePerformer());
			modelExt.addPerformer(new object[] { PerformerCategory.POST_PROPERTY, "$name", new PostNamePropertyPerformer() });
		}
	}
}
