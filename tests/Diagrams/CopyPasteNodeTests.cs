using System;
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
	/// Nodes of a user's C# project's diagrams (made behind the licence check) copied and pasted into
	/// a node, and a composite state cut and pasted onto another statechart diagram: drawn with the
	/// nodes they hold, in the open diagram and in a later start.
	/// </summary>
	[Collection("Start")]
	public class CopyPasteNodeTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "copypastenode-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public CopyPasteNodeTests()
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

		/// <summary>The open diagram's nodes with their boxes, each inside its container and clear of the nodes beside it.</summary>
		private static string Checked(string diagram)
		{
			int id = ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).getUniqueName().getID();
			return Held(DiagramManagerAccess.Manager.openDiagram(id).DiagramService.RootDiagramNode);
		}

		private static string Held(IDiagramNode node)
		{
			IDiagramNode[] held = node.Nodes.Cast<IDiagramNode>().ToArray();
			foreach (IDiagramNode one in held)
			{
				Assert.True(node.Shape == null || node.Shape.DisplayBox.Contains(one.Shape.DisplayBox), node.ElementEntity.getName() + " " + one.ElementEntity.getName() + one.Shape.DisplayBox);
				foreach (IDiagramNode other in held)
					Assert.True(one == other || !one.Shape.DisplayBox.IntersectsWith(other.Shape.DisplayBox), one.ElementEntity.getName() + one.Shape.DisplayBox + " " + other.ElementEntity.getName() + other.Shape.DisplayBox);
			}
			return string.Join(" ", held.Select(n => n.ElementEntity.getName() + n.Shape.DisplayBox + "(" + Held(n) + ")"));
		}

		[Fact]
		public void Copies_pasted_into_a_node_and_a_composite_state_pasted_on_another_diagram_are_drawn_with_their_nodes()
		{
			string components = ToolStateChooserTests.Diagram(m_project, "$create_component_diagram", "$create_subsystem", "$create_component");
			string states = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state");
			string other = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state");
			HostSession.Run("$create_component", components + ".Subsystem1");
			HostSession.Run("$create_state", states + ".State1");
			HostSession.Run("$create_state", states + ".State1");
			Assert.StartsWith("$copy: done", HostSession.Run("$copy", components + ".Component1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", components + ".Subsystem1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", components + ".Subsystem1"));
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", states + ".State1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", other));
			string[] pasted = { Checked(components), Checked(other) };
			Assert.Matches(@"^Subsystem1\S*\((Component(2|1|11)\S*\(\) ?){3}\) Component1\S*\(\)$", pasted[0]);
			Assert.Matches(@"^State1\S*\(\) State1\S*\(State2\S*\(\) State3\S*\(\)\)$", pasted[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(pasted, new[] { Checked(components), Checked(other) });
			Assert.All(File.ReadAllLines(Path.Combine(m_folder, "together.model")).Where(l => l.Split('\t')[3].StartsWith("R")), l => Assert.Contains("\tbounds=", l));
		}
	}
}
