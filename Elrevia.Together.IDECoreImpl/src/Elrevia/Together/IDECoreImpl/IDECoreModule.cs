using System;
using System.Reflection;
using System.Resources;

using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Extensibility;


namespace Elrevia.Together.IDECoreImpl
{
	/// <summary>
	/// IDE Core extension. Registeres required providers.
	/// </summary>
	public class IdeCoreModule:BaseModule,ITogetherPlugin
	{
		public IdeCoreModule():base("Module.IdeCore"){}

		/// <summary>
		/// Called after the plugin has been loaded
		/// </summary>
		public void OnLoad()
		{
			// Extension providers are registered before the module is loaded by the manager.
			Startup();

			Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
            // Both objects register themselves in their constructors, so no reference needs to be
            // kept.
            new FileUndoProvider();
            new StartupTasks();		
		
		}

		/// <summary>
		/// Executed to do the cleanup on the plugin. Not much is done here yet, it's just a hook.
		/// </summary>
		public void OnUnload()
		{
		}

		/// <summary>
		/// Run once during SciSetup to initialize ActionManager and ResourceManager
		/// </summary>
		public void Install()
		{
			// initialize Actions and Resources core managers.
			Setup();


			// Install loads the module after Setup, while OnLoad runs Startup first; the two paths
			// initialise differently.
			Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(this);
		}

		/// <summary>
		/// Registers Action extension and default Model extension.
		/// </summary>
		public override void Startup()
		{
			// The Model provider is kept in a local so the Project reload performer can be added
			// to it after registration.
			registerExtensionProvider("Module.ExtType.Action",new ModelActionProvider());
			ModelExtensionProvider modelExt = new ModelExtensionProvider();
			registerExtensionProvider("Module.ExtType.Model",modelExt);

			// Register performer for Reload Element for project
			//
			modelExt.addPerformer(PerformerCategory.RELOAD_ELEMENT, "Project", new ProjectReloadPerformer() );
		}
	}
}
