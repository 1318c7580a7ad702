using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Resources.Utils;

using System.Reflection;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// Registers every default diagram action id for each metaclass given, so one provider can
	/// serve several element kinds with the same command set.
	/// </summary>
	public class BaseActionExtensionProvider : ActionExtensionProvider
	{
		/// <summary>
		/// Construct an instance of <code>BaseActionExtensionProvider</code>
		/// </summary>
		/// <param name="metaclass">The metaclass name for which the defult action handlers will apply.</param>
		public BaseActionExtensionProvider(string metaclass)
		{
			foreach (string actionId in defaultActionsIds)
				AddActionInfo(new ActionInfo(actionId, metaclass));
		}


		/// <summary>
		/// Construct an instance of <code>BaseActionExtensionProvider</code>
		/// </summary>
		/// <param name="metaclasses">An array of metaclass names for which the defult action handlers will apply.</param>
		public BaseActionExtensionProvider(string[] metaclasses)
		{
			// Produces one ActionInfo per metaclass and action id pair; three metaclasses give
			// thirty entries. A null array throws here.
			foreach (string metaclass in metaclasses)
				foreach (string actionId in defaultActionsIds)
					AddActionInfo(new ActionInfo(actionId, metaclass));
		}

		protected IResProvider BasicResProvider
		{
			// GetExecutingAssembly resolves to this module's assembly even when a subclass in
			// another assembly reads the property.
			get { return Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.AssemblyResourceProvider(Assembly.GetExecutingAssembly()); }
		}

		/// <summary>
		/// Shared by all instances and both constructors; changing this list changes every
		/// provider.
		/// </summary>
		static private string[] defaultActionsIds = new string[] { "$do_full_layout", "$do_route_all_links", "$optimize_all_size", "$fit_in_window", "$to_actual_size", "$zoom_in", "$zoom_out", "$print", "$save_as_image", "$shortcuts" };
	}
}
