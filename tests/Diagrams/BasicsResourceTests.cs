/*
 * Starts the host on a temporary project holding one class A and checks texts that DiagramBasics
 * and the core read from their string tables. Every non-dynamic action from DiagramBasics' action
 * providers must have a description. Some actions must give expected menu, tooltip and toolbox
 * texts, and two combo-box editors must convert their values to the expected display texts. The
 * constructor writes A.cs, starts the host and opens the folder; Dispose closes the project and
 * deletes the folder.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Xunit;
using PropertyManager = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess.PropertyManager;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>DiagramBasics' string table and the core's, as the start loads the modules on a project with one class.</summary>
	[Collection("Start")]
	public class BasicsResourceTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "basicsres-" + Guid.NewGuid().ToString("N"));

		public BasicsResourceTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "A.cs"), "namespace Demo\n{\n\tpublic class A { }\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Every action DiagramBasics registers has its description; some show their menu and toolbox texts, DiagramInteraction's association tool the one it reads from DiagramBasics.</summary>
		[Fact]
		public void ModuleActionsHaveTheirTexts()
		{
			// The context's name is the project's name (the folder name) followed by ".Demo.A",
			// the one class written in the constructor.
			IActionContext context = HostSession.Context(Path.GetFileName(m_folder) + ".Demo.A");
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			string missing = "";
			// Only providers from the assembly that holds BaseCreateNodeAction are checked.
			// Dynamic actions are skipped, and a registered action counts only if its provider
			// lists it.
			foreach (ExtensionProvider provider in ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Action"))
				if (provider.GetType().Assembly == typeof(Elrevia.Together.DiagramBasics.Actions.BaseCreateNodeAction).Assembly)
					for (int i = 0; i < actions.Count; i++)
						if (((ActionExtensionProvider)provider).Actions.Contains(actions[i]) && !(actions[i] is IDynamicAction)
							&& actions[i].GetUIDescriptor(context).GetUIResourceText(ActionUIResource.DESCRIPTION) == null)
							missing += actions[i].Id + " ";
			// Missing IDs are gathered with spaces, so a failure names every action without a
			// description at once.
			Assert.Equal("", missing);
			string texts = "";
			foreach (string id in new string[] { "$do_full_layout", "$zoom_in", "$show_hide", "$link_type.aggregation" })
				texts += ActionsAccess.ActionRegistry.GetAction(id).GetUIDescriptor(context).GetUIResourceText(ActionUIResource.MENU) + "|";
			texts += ActionsAccess.ActionRegistry.GetAction("$create_association_link").GetUIDescriptor(context).GetUIResourceText(ActionUIResource.TOOLTIP) + "|";
			texts += ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.tbx.create_aggregates_link").GetUIDescriptor(context).GetUIResourceText(ActionUIResource.NodeText);
			// The expected texts are, in order: four menu texts, the association tooltip, and
			// DiagramInteraction's toolbox node text.
			Assert.Equal("Do Full Layout|Zoom In|Show Hidden...|Aggregation|Association|Aggregation", texts);
		}

		/// <summary>The values of DiagramBasics' link type editor show DiagramBasics' texts, those of DiagramInteraction's synchronization editor the core's.</summary>
		[Fact]
		public void EditorValuesShowTheirTexts()
		{
			string shown = "";
			foreach (string id in new string[] { "$editor.link_type", "$editor.messagelink.synchronization" })
			{
				ComboBoxEditor editor = (ComboBoxEditor)PropertyManager.GetEditor(id);
				foreach (string value in editor.Values)
					shown += editor.Converter.ConvertToDisplayValue(value) + "|";
			}
			// The first three texts come from the link type editor and the last four from the
			// synchronization editor, each in its own value order.
			Assert.Equal("Association|Aggregation|Composition|Asynchronous|Call|No Wait|Synchronous|Wait|", shown);
		}
	}
}
