namespace Elrevia.Together.GenDoc
{
	using System;
	using GenDoc.Actions;
	using Elrevia.Together.OpenAPI3.Extensibility;
	using Elrevia.Together.OpenAPI3.ModuleManager;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	public class GenDocModule : BaseModule, ITogetherPlugin
	{
		/// <summary>
		/// This method is called after the plugin is loaded
		/// in the GenDoc it resgister and load the actions.
		/// </summary>
		public void OnLoad()
		{
			// The action provider must be registered before the manager loads this module, so that
			// the menu action is available when loading happens.
			Startup();
			ModuleManagerAccess.Manager.Load(this);
		}

		/// <summary>
		/// This method is called after the plugin is unloaded
		/// in the GenDoc empty and not used.
		/// </summary>
		public void OnUnload()
		{}

		/// <summary>
		/// This is called when the plugin is installed.
		/// All the UI elements defining for the plug-in are added.
		/// </summary>
		public void Install()
		{
			// Install runs Setup instead of Startup, then loads the module in the same way as
			// OnLoad.
			Setup();
			ModuleManagerAccess.Manager.Load(this);
		}

		/// <summary>
		/// This method is called after the plugin is loaded
		/// register the actions.
		/// </summary>
		public override void Startup()
		{
			// This registers the provider for action extensions, which supplies the documentation
			// menu action.
			this.registerExtensionProvider("Module.ExtType.Action",new GenDocActionProvider());
		}

		/// <summary>
		/// The module identifier passed to the base class names this module to the module manager.
		/// </summary>
		public GenDocModule():base("Module.GenDoc") 
		{
		}
	}
}
