/*
 * Each test builds diagrams whose nodes hold nodes in a fresh empty project and records their
 * layout. It then applies size optimisation, cut, copy and paste, or a fresh open of the project,
 * and checks that the layout stayed the same or matches the expected nesting. Boxes maps node
 * names to boxes two levels deep. Checked walks the whole tree through Held, asserting containment
 * and, to a chosen depth, that siblings do not overlap. It returns a text form of names, boxes and
 * nesting that the tests match with patterns and compare across reopens.
 */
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
	/// nodes, beside another top-level node; nodes cut from nodes and pasted on the diagram
	/// or into another node; compartment items made in a node that lies in a node; copies pasted
	/// into a node, and a composite state cut and pasted onto another statechart diagram.
	/// </summary>
	[Collection("Start")]
	public class OptimizeNestedSizeTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "optimizenested-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		/// <summary>
		/// The project holds no source file, only an empty project file, so every node comes from
		/// the commands the tests run.
		/// </summary>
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
			// Only the top-level nodes and their direct children are read; deeper nodes are
			// neither recorded nor added to nested, and a later node with the same name overwrites
			// an earlier one's box.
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
			// ToArray takes every diagram's boxes before the loop optimises any of them, so each
			// diagram is later compared with its layout as made.
			Dictionary<string, Rectangle>[] made = diagrams.Select(d => Boxes(d, new List<IDiagramNode>())).ToArray();
			for (int i = 0; i < diagrams.Length; i++)
			{
				List<IDiagramNode> nested = new List<IDiagramNode>();
				HostSession.Run("$optimize_all_size", diagrams[i]);
				Assert.Equal(made[i], Boxes(diagrams[i], nested));
				foreach (IDiagramNode node in nested)
				{
					// Only the short entity name is given, so each nested node is found by that
					// name alone; afterwards its size must equal its preferred size, and below the
					// whole diagram must still match the boxes as made.
					HostSession.Run("$optimize_selected_size", node.ElementEntity.getName());
					Assert.Equal(((INodeShape)node.Shape).getPreferredSize(), ((INodeShape)node.Shape).Size);
				}
				// A diagram with no nested node would leave the inner loop with nothing to check,
				// so at least one is required.
				Assert.NotEmpty(nested);
				Assert.Equal(made[i], Boxes(diagrams[i], new List<IDiagramNode>()));
			}
			// Opening the project again reloads the diagrams, and the boxes read after that must
			// still equal those recorded at creation.
			HostSession.OpenProject(m_folder);
			for (int i = 0; i < diagrams.Length; i++)
				Assert.Equal(made[i], Boxes(diagrams[i], new List<IDiagramNode>()));
		}

		/// <summary>Each node of the open diagram with its box, a node held in a node inside its container's box, the nodes held in one node clear of each other to the depth given (1: the top-level nodes).</summary>
		private static string Checked(string diagram, int apart = 1)
		{
			int id = ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).getUniqueName().getID();
			return Held(DiagramManagerAccess.Manager.openDiagram(id).DiagramService.RootDiagramNode, apart);
		}

		/// <summary>
		/// Recurses through the tree, giving each level apart minus one. With apart 1 only the
		/// root's direct children are checked for overlap, with 0 none are, and with int.MaxValue
		/// every level is. A node's text is its name, its box as Rectangle prints it, then its held
		/// nodes' text in parentheses, for example
		/// "State1{X=10,Y=10,Width=120,Height=80}(State3{...}())".
		/// </summary>
		private static string Held(IDiagramNode node, int apart)
		{
			IDiagramNode[] held = node.Nodes.Cast<IDiagramNode>().ToArray();
			foreach (IDiagramNode one in held)
			{
				// A node without a shape is not checked as a container; every node that has one
				// must hold each held node's box wholly inside its own.
				Assert.True(node.Shape == null || node.Shape.DisplayBox.Contains(one.Shape.DisplayBox), node.ElementEntity.getName() + " " + one.ElementEntity.getName() + one.Shape.DisplayBox);
				foreach (IDiagramNode other in held)
					Assert.True(apart <= 0 || one == other || !one.Shape.DisplayBox.IntersectsWith(other.Shape.DisplayBox), one.ElementEntity.getName() + one.Shape.DisplayBox + " " + other.ElementEntity.getName() + other.Shape.DisplayBox);
			}
			return string.Join(" ", held.Select(n => n.ElementEntity.getName() + n.Shape.DisplayBox + "(" + Held(n, apart - 1) + ")"));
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
			// The printed box has no spaces, so \S* steps over it: Node1 comes first and holds,
			// among others, Node3, which holds Component2; State1 holds State3, which holds
			// State5.
			Assert.Matches(@"^Node1\S*\(.* Node3\S*\(Component2", made[0]);
			Assert.Matches(@"^State1\S*\(State3\S*\(State5", made[1]);
			HostSession.OpenProject(m_folder);
			// The strings carry every box, so equality after reopening and after optimising all
			// sizes means no node moved or changed size.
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
			// Component1 moves from Node1 into Node2, and State4, made inside State3 within
			// State1, is pasted on the diagram itself, as the patterns below then require.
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
			// Node1 is cut with Component1 and Node3 inside it and pasted into Node2, and the
			// top-level State2 is pasted into State1 beside State3 and History1.
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", deployment + ".Node1"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", deployment + ".Node2"));
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", states + ".State2"));
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", states + ".State1"));
			string[] moved = { Checked(deployment), Checked(states) };
			Assert.Matches(@"^Node2\S*\(Node1\S*\(Component1\S*\(\) Node3\S*\(\)\)\)$", moved[0]);
			Assert.Matches(@"^State1\S*\(State3\S*\(\) History1\S*\(\) State2\S*\(\)\)$", moved[1]);
			Dictionary<string, Rectangle> boxes = Boxes(states, new List<IDiagramNode>());
			// Held checks overlap only at the top level here, so the pasted State2 is checked
			// against its new neighbours inside State1 by hand.
			Assert.False(boxes["State2"].IntersectsWith(boxes["State3"]) || boxes["State2"].IntersectsWith(boxes["History1"]), moved[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(moved, new[] { Checked(deployment), Checked(states) });
			// Each line of the saved together.model whose fourth tab-separated field starts with
			// "R" must carry a bounds entry, so the layout is written out and not only held in
			// memory.
			Assert.All(File.ReadAllLines(Path.Combine(m_folder, "together.model")).Where(l => l.Split('\t')[3].StartsWith("R")), l => Assert.Contains("\tbounds=", l));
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
			// Depth 0 turns off every overlap check and leaves only containment, so compartment
			// items must lie inside their node and that node inside its containers.
			string[] made = { Checked(states, 0), Checked(usecases, 0) };
			Assert.Matches(@"^State1\S*\(State3\S*\(InternalTransition1\S*\(\) DeferredEvent1\S*\(\)\)\)", made[0]);
			// The extension point's name holds a space, so it is spelt out in full before \S*
			// takes its box.
			Assert.Matches(@"^SystemBoundary1\S*\(UseCase1\S*\(Extension Point1\S*\(\)\)\)$", made[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(made, new[] { Checked(states, 0), Checked(usecases, 0) });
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
			// Component1 is copied and pasted twice into Subsystem1, which already holds
			// Component2. Subsystem1 then holds three components named among Component2,
			// Component1 and Component11 in any order, while the original stays on the diagram's
			// top level.
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", components + ".Subsystem1"));
			Assert.StartsWith("$cut: done", HostSession.Run("$cut", states + ".State1"));
			// State1, with State2 and State3 inside it, is cut and pasted onto the other
			// statechart diagram, which already has its own State1.
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", other));
			string[] pasted = { Checked(components, int.MaxValue), Checked(other, int.MaxValue) };
			Assert.Matches(@"^Subsystem1\S*\((Component(2|1|11)\S*\(\) ?){3}\) Component1\S*\(\)$", pasted[0]);
			Assert.Matches(@"^State1\S*\(\) State1\S*\(State2\S*\(\) State3\S*\(\)\)$", pasted[1]);
			HostSession.OpenProject(m_folder);
			Assert.Equal(pasted, new[] { Checked(components, int.MaxValue), Checked(other, int.MaxValue) });
			Assert.All(File.ReadAllLines(Path.Combine(m_folder, "together.model")).Where(l => l.Split('\t')[3].StartsWith("R")), l => Assert.Contains("\tbounds=", l));
		}
	}
}
