/*
 * Each test opens a fresh temporary project holding Shop.Order and changes it through named
 * commands. For hidden nodes, it opens the project again so that the check reads what was loaded
 * rather than what is still in memory. Dispose closes the project and deletes its folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// Hidden nodes and where node entries are offered, on the diagrams of a user's C# project from the
	/// start (the diagrams made behind the licence check): a hidden lifeline's messages in the next
	/// start, an object's palette entry on a transition, Show Hidden on a package diagram in the next
	/// start. Namespace Shop holds Order.
	/// </summary>
	[Collection("Start")]
	public class HiddenOfferTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "hiddenoffer-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public HiddenOfferTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Messages_to_a_hidden_lifeline_are_hidden_with_it()
		{
			// Builds a sequence diagram with three objects and returns its name; the two messages
			// then chain Object1 to Object2 and Object2 to Object3.
			string d = Host.ToolStateChooserTests.Diagram(m_project, "$create_sequence_diagram", "$create_object", "$create_object", "$create_object");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object2", d + ".Object3");
			HostSession.Run("$hide", d + ".Object3");
			HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName(d);
			// Ordering by the name of each message's destination object puts the message to
			// Object2 first and the one to Object3 second, matching the expected visibilities true
			// then false.
			IDiagramLink[] messages = ((DiagramService)DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService).AllElements.OfType<IDiagramLink>()
				.Where(l => l.Metaclass == "Message Link").OrderBy(l => l.Destination.ContainerHolder.ElementEntity.getName()).ToArray();
			Assert.Equal(new[] { true, false }, messages.Select(l => l.Shape.Visible));
		}

		[Fact]
		public void Object_palette_entry_is_offered_on_the_state_diagram_not_on_a_transition()
		{
			string d = Host.ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state");
			HostSession.Run("$create_transition_link", d + ".State1", d + ".State2");
			// Single requires the transition from State1 to be State1's only link child; its
			// numeric id, as text, is passed as the command's target.
			Entity transition = ((Entity)ModelAccess.getInstance().FindByName(d + ".State1")).getChildEntities().OfType<Link>().Single();
			Assert.Equal("$create_object: not applicable", HostSession.Run("$create_object", transition.getUniqueName().getID().ToString()));
			Assert.StartsWith("$create_object: done", HostSession.Run("$create_object", d));
		}

		[Fact]
		public void Class_hidden_on_a_package_diagram_is_shown_again_from_the_diagram()
		{
			// No diagram is made here: the name relies on the opened project already having a
			// package diagram for Shop that shows Order.
			string d = m_project.getName() + ".Shop.PackageDiagram1";
			HostSession.Run("$hide", d + ".Order");
			HostSession.OpenProject(m_folder);
			// Answering runs Show/Hide and drives its dialog: it picks the second tab, selects the
			// first listed entry and presses Remove. It then returns the accept button if that is
			// enabled, otherwise the cancel button.
			SdrTests.Answering(() => HostSession.Run("$show_hide", d), form =>
			{
				SdrTests.Find<TabControl>(form).SelectedIndex = 1;
				SdrTests.Find<ListBox>(form).SelectedIndex = 0;
				SdrTests.Find<Button>(form, "Remove").PerformClick();
				return ((Button)form.AcceptButton).Enabled ? (Button)form.AcceptButton : (Button)form.CancelButton;
			});
			Assert.Equal("False", HostSession.Subject(d + ".Order", out _).getPropertyValue("$hidden"));
		}
	}
}
