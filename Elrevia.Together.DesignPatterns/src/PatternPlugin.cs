/*
 * Plugin entry point for the design pattern feature. Install builds a module, runs its Setup and
 * loads it. OnLoad installs a PatternManager as the global pattern manager, runs a fresh module's
 * Startup and loads it. It then publishes a loaded and synchronized registry, a shortcut organizer
 * and a pattern engine, queries the license and subscribes to license events. Notify re-runs the
 * license feature check on a license change or update, and the static Show methods open the
 * pattern dialogs modally.
 */
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.UI;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

using Elrevia.Together.OpenAPI3.Notify;
using static Elrevia.Together.InternalAPI.License.LicenseManagerAccess;


public class PatternPlugin : INotificationListener, Elrevia.Together.OpenAPI3.Extensibility.ITogetherPlugin
{
	#region ITogetherPlugin implementaion

	public void Install()
	{
		PatternModule module = new PatternModule();
		module.Setup();
		
		Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(module);
	}


	public void OnLoad() 
	{
		Elrevia.Together.OpenAPI3.DesignPatterns.PatternManagerAccess.Manager = new PatternManager();

		PatternModule module = new PatternModule();
		module.Startup();

		Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(module);

		//initialize patterns Registry access
		PatternRegistry2 registry = new PatternRegistry2();
		// Load and Synchronize both run before SetRegistry, so code reading the registry only sees
		// it once it has been synchronized.
		registry.Load();
		registry.Synchronize();
		PatternRegistry.SetRegistry(registry);

		//initialize pattern shortcut access
		PatternOrganizer patternShortcut = new PatternOrganizer();
		patternShortcut.SaveAll();
		// ShortcutNode looks its shortcuts up through the repository published here.
		PatternRegistry.SetShortcutRepository(patternShortcut);

		//initialize patterns creator
		PatternEngine patternsCreator = new PatternEngine();
		CompilerService.SetEngine(patternsCreator);
		
		//
		//------------------------------
		//for license support
		//------------------------------
		//
		#region license control
		
		//we need to initialize
		LicenseManager.IsFeatureAllowed("license.pattern.modify");

		// Registers this instance for the license category, so Notify receives those events.
		SubscribeLicense();

		
		#endregion
	}

	#endregion

	#region license
	public void OnUnload()
	{
	}


	/// <summary> Re-checks the pattern license when the license changes </summary>
	public void Notify(NotificationEventArgs Args)
	{
		if ((int)Elrevia.Together.OpenAPI3.Notify.EVENT_CATEGORY.ET_LICENSE == (int)Args.Category)
		{
			// Only LICENSE_CHANGED and LICENSE_UPDATE fall through to the check; any other message
			// returns.
			switch ((int)Args.Message)
			{
				case (int)LICENSE_EVENTS.LICENSE_CHANGED: break;
				case (int)LICENSE_EVENTS.LICENSE_UPDATE: break;
				default: return;
			}

			LicenseManager.IsFeatureAllowed("license.pattern.modify");
		} 
	}

	/// <summary> Unique id (just class name) </summary>
	public string Id 
	{
		get
		{
			// The full type name also serves as the listener id that UnSubscribeLicense passes to
			// the dispatcher.
			return this.GetType().FullName;
		}
	}

	private void SubscribeLicense()
	{
		NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.ET_LICENSE, this);
	}
	
	private void UnSubscribeLicense()
	{
		NotificationDispatcher.Instance.UnsubscribeToCategory(EVENT_CATEGORY.ET_LICENSE, Id);
	}

	#endregion

	//---

	#region Show Wizards methods

	internal static void ShowPatternWizard(IActionContext context, PatternCategory category)
	{
		Form wizard = new PatternWizard(context, category);
		// ShowDialog blocks until the wizard closes, and the wizard is disposed after that.
		wizard.ShowDialog();
		wizard.Dispose();
	}

	internal static void ShowPatternRegistryDialog()
	{
		Form registry = new PatternRegistryDialog(null);
		registry.ShowDialog();
	}

	internal static void ShowRegistryOrganizer()
	{
		Form shortcut = new RegistryOrganizer();
		shortcut.ShowDialog();
	}

	/// <summary> Shows create templet wizard </summary>
	internal static void ShowCreateTempletWizard(IActionContext context)
	{
		Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard	wizard;

		wizard = new Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard(context);
		wizard.ShowDialog();
	}

	#endregion

}
