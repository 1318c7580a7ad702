using Elrevia.Together.Core;
using Elrevia.Together.Core.Resources;
using Elrevia.Together.Core.Plugin;
using Elrevia.Together.Actions;
using Elrevia.Together.Actions.ServiceProvider;
using Elrevia.Together.IDECoreImpl.Toolbox;
using Elrevia.Together.IDECoreImpl.Project;


namespace Elrevia.Together.IDECoreImpl
{
	/// <summary>
	/// IDE code is executed in here. The idea is to execute
	/// in setup and non-setup case same code as much as possible.
	/// </summary>
	public abstract class IdeCoreStarter
	{
		/// <summary>
		/// Called during setup or during IDE initialization to initialize Managers and
		/// IDE specific API implementation.
		/// </summary>
		/// <param name="SetupMode">If <b>true</b> executed during setup, otherwise executed during normal IDE
		/// start up.</param>
		public static void Start(bool SetupMode)
		{
			// Setup mode builds the managers, plugin descriptors and toolbox panes; normal start
			// runs the core and hooks the IDE events.
			if(SetupMode)
			{
				//Called from module manager during setup.
				ResourceManager resourceManager = new ResourceManager();
				// The managers are not kept in locals that are used later; if they are needed,
				// their constructors must register them.
				ActionManager actionManager = new ActionManager();
				
				//Load the plugin descriptors
				PluginManager.Start(SetupMode);
                // Tool panes can be built only after PluginManager.Start has loaded the plugin
                // descriptors.
                ToolPaneBuilder.Build();
			}
			else
			{
				Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.AddService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService), new DteUndoService());
				TogetherCore.Start();
			    // The listener is not stored; it stays alive only through the IDE event handlers
			    // it registers.
			    new VSEventsListener();
			    
			}
		}
	}
}
