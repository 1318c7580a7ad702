using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Host;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// Shape sizes optimised on diagrams of a user's C# project whose nodes hold nodes (made behind
	/// the licence check): a deployment node holding a component, a composite state holding a
	/// substate and a history, swimlanes holding activities; and nodes made in nodes that lie in
	/// nodes, beside another top-level node; and nodes cut from nodes and pasted on the diagram
	/// or into another node.
	/// </summary>
	[Collection("Start")]
	public class OptimizeNestedSizeTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "optimizenested-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public OptimizeNestedSizeTests()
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

		/// <summary>Each node's box on the open diagram by its name; the nodes held in a node are added to the list.</summary>
		private static Dictionary<string, Rectangle> Boxes(string diagram, List<IDiagramNode> nested)
		{
			int id = ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).getUniqueName().getID();
			Dictionary<string, Rectangle> boxes = new Dictionary<string, Rectangle>();
			foreach (IDiagramNode node in DiagramManagerAccess.Manager.openDiagram(id).DiagramService.RootDiagramNode.Nodes)
			{
				boxes[node.ElementEntity.getName()] = node.Shape.DisplayBox;
				foreach (IDiagramNode held in node.Nodes)
				{
					boxes[held.ElementEntity.getName()] = held.Shape.DisplayBox;
					nested.Add(held);
				}
			}
			return boxes;
		}

		[Fact]
		public void Nodes_held_in_nodes_keep_their_place_at_their_preferred_size()
		{
			string[] diagrams =
			{
				ToolStateChooserTests.Diagram(m_project, "$create_deployment_diagram", "$create_node", "$create_node"),
				ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state"),
				ToolStateChooserTests.Diagram(m_project, "$create_activity_diagram", "$create_swimline", "$create_swimline", "$create_decision", "$create_end"),
			};
			HostSession.Run("$create_component", diagrams[0] + ".Node1");
			HostSession.Run("$create_state", diagrams[1] + ".State1");
			HostSession.Run("$create_history", diagrams[1] + ".State1");
			HostSession.Run("$create_activity", diagrams[2] + ".Swimlane1");
			HostSession.Run("$create_activity", diagrams[2] + ".Swimlane2");
			Dictionary<string, Rectangle>[] made = diagrams.Select(d => Boxes(d, new List<IDiagramNode>())).ToArray();
			for (int i = 0; i < diagrams.Length; i++)
			{
				List<IDiagramNode> nested = new List<IDiagramNode>();
				HostSession.Run("$optimize_all_size", diagrams[i]);
				Assert.Equal(made[i], Boxes(diagrams[i], nested));
				foreach (IDiagramNode node in nested)
				{
					HostSession.Run("$optimize_selected_size", node.ElementEntity.getName());
					Assert.Equal(((INodeShape)node.Shape).getPreferredSize(), ((INodeShape)node.Shape).Size);
				}
				Assert.NotEmpty(nested);
				Assert.Equal(made[i], Boxes(diagrams[i], new List<IDiagramNode>()));
			}
			HostSession.OpenProject(m_folder);
			for (int i = 0; i < diagrams.Length; i++)
				Assert.Equal(made[i], Boxes(diagrams[i], new List<IDiagramNode>()));
		}

		/// <summary>Each node of the open diagram with its box, a node held in a node inside its container's box, the top-level nodes apart.</summary>
		private static string Checked(string diagram)
		{
			int id = ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).getUniqueName().getID();
			IDiagramNode[] top = DiagramManagerAccess.Manager.openDiagram(id).DiagramService.RootDiagramNode.Nodes.Cast<IDiagramNode>().ToArray();
			foreach (IDiagramNode node in top)
				foreach (IDiagramNode other in top)
					Assert.True(node == other || !node.Shape.DisplayBox.IntersectsWith(other.Shape.DisplayBox), node.Shape.DisplayBox + " " + other.Shape.DisplayBox);
			return string.Join(" ", top.Select(Held));
		}

		private static string Held(IDiagramNode node)
		{
			Rectangle box = node.Shape.DisplayBox;
			foreach (IDiagramNode held in node.Nodes)
				Assert.True(box.Contains(held.Shape.DisplayBox), node.ElementEntity.getName() + box + " " + held.ElementEntity.getName() + held.Shape.DisplayBox);
			return node.ElementEntity.getName() + box + "(" + string.Join(" ", node.Nodes.Cast<IDiagramNode>().Select(Held)) + ")";
		}

		[Fact]
		public void Node_made_in_a_nested_node_lies_inside_it_and_its_containers_clear_of_their_neighbours()
		{
			string deployment = ToolStateChooserTests.Diagram(m_project, "$create_deployment_diagram", "$create_node", "$create_node");
			string states = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state");
			HostSession.Run("$create_component", deployment + ".Node1");
			HostSession.Run("$create_state", states + ".State1");
			Assert.StartsWith("$create_node: done", HostSession.Run("$create_node", deployment + ".Node1"));
			Assert.StartsWith("$create_component: done", HostSession.Run("$create_component", deployment + ".Node3"));
			Assert.StartsWith("$create_state: done", HostSession.Run("$create_state", states + ".State1"));
			Assert.StartsWith("$create_state: done", HostSession.Run("$create_state", states + ".State3"));
			string[] made = { Checked(deployment), Checked(states) };
			Assert.Matches(@"^Node1\S*\(.* Node3\S*\(Component2", made[0]);
			Assert.Matches(@"^State1\S*\(State3\S*\(State5", made[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(made, new[] { Checked(deployment), Checked(states) });
			HostSession.Run("$optimize_all_size", deployment);
			HostSession.Run("$optimize_all_size", states);
			Assert.Equal(made, new[] { Checked(deployment), Checked(states) });
		}

		[Fact]
		public void Node_cut_from_a_node_is_drawn_where_it_is_pasted()
		{
			string deployment = ToolStateChooserTests.Diagram(m_project, "$create_deployment_diagram", "$create_node", "$create_node");
			string states = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state");
			HostSession.Run("$create_component", deployment + ".Node1");
			HostSession.Run("$create_state", states + ".State1");
			HostSession.Run("$create_state", states + ".State3");
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", deployment + ".Component1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", deployment + ".Node2"));
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", states + ".State4"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", states));
			string[] moved = { Checked(deployment), Checked(states) };
			Assert.Matches(@"^Node1\S*\(\) Node2\S*\(Component1\S*\(\)\)$", moved[0]);
			Assert.Matches(@"^State1\S*\(State3\S*\(\)\) State2\S*\(\) State4\S*\(\)$", moved[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(moved, new[] { Checked(deployment), Checked(states) });
		}

		[Fact]
		public void Top_level_node_pasted_on_a_node_is_drawn_in_it_with_its_own_nodes()
		{
			string deployment = ToolStateChooserTests.Diagram(m_project, "$create_deployment_diagram", "$create_node", "$create_node");
			string states = ToolStateChooserTests.Diagram(m_project, "$create_statechart_diagram", "$create_state", "$create_state");
			HostSession.Run("$create_component", deployment + ".Node1");
			HostSession.Run("$create_node", deployment + ".Node1");
			HostSession.Run("$create_state", states + ".State1");
			HostSession.Run("$create_history", states + ".State1");
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", deployment + ".Node1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", deployment + ".Node2"));
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", states + ".State2"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", states + ".State1"));
			string[] moved = { Checked(deployment), Checked(states) };
			Assert.Matches(@"^Node2\S*\(Node1\S*\(Component1\S*\(\) Node3\S*\(\)\)\)$", moved[0]);
			Assert.Matches(@"^State1\S*\(State3\S*\(\) History1\S*\(\) State2\S*\(\)\)$", moved[1]);
			Dictionary<string, Rectangle> boxes = Boxes(states, new List<IDiagramNode>());
			Assert.False(boxes["State2"].IntersectsWith(boxes["State3"]) || boxes["State2"].IntersectsWith(boxes["History1"]), moved[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(moved, new[] { Checked(deployment), Checked(states) });
			Assert.All(File.ReadAllLines(Path.Combine(m_folder, "together.model")).Where(l => l.Split('\t')[3].StartsWith("R")), l => Assert.Contains("\tbounds=", l));
		}
	}
}
