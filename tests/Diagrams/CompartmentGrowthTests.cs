using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Host;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// Compartment items (internal transitions, deferred events, extension points) made in a node
	/// that lies in a node, on diagrams of a user's C# project made behind the licence check.
	/// </summary>
	[Collection("Start")]
	public class CompartmentGrowthTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "compartmentgrowth-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public CompartmentGrowthTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Each top-level node of the open diagram with its box, each node held in a node inside its container's box.</summary>
		private static string Checked(string diagram)
		{
			int id = ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).getUniqueName().getID();
			return string.Join(" ", DiagramManagerAccess.Manager.openDiagram(id).DiagramService.RootDiagramNode.Nodes.Cast<IDiagramNode>().Select(Held));
		}

		private static string Held(IDiagramNode node)
		{
			Rectangle box = node.Shape.DisplayBox;
			foreach (IDiagramNode held in node.Nodes)
				Assert.True(box.Contains(held.Shape.DisplayBox), node.ElementEntity.getName() + box + " " + held.ElementEntity.getName() + held.Shape.DisplayBox);
			return node.ElementEntity.getName() + box + "(" + string.Join(" ", node.Nodes.Cast<IDiagramNode>().Select(Held)) + ")";
		}

		[Fact]
		public void Items_made_in_a_nested_node_grow_it_and_its_containers_in_this_start_and_the_next()
		{
			string states = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state");
			string usecases = ToolStateChooserTests.Diagram(m_project, "$create_use_case_diagram", "$create_system_boundary");
			HostSession.Run("$create_state", states + ".State1");
			HostSession.Run("$create_usecase", usecases + ".SystemBoundary1");
			Assert.StartsWith("$create_internal_transition: done", HostSession.Run("$create_internal_transition", states + ".State3"));
			Assert.StartsWith("$create_deferred_event: done", HostSession.Run("$create_deferred_event", states + ".State3"));
			Assert.StartsWith("$create_extension_point: done", HostSession.Run("$create_extension_point", usecases + ".UseCase1"));
			string[] made = { Checked(states), Checked(usecases) };
			Assert.Matches(@"^State1\S*\(State3\S*\(InternalTransition1\S*\(\) DeferredEvent1\S*\(\)\)\)", made[0]);
			Assert.Matches(@"^SystemBoundary1\S*\(UseCase1\S*\(Extension Point1\S*\(\)\)\)$", made[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(made, new[] { Checked(states), Checked(usecases) });
		}
	}
}
