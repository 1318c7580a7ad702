/*
 * Builds a fresh folder for each test, named with a new GUID, holding Proj.csproj and a source
 * that declares namespace Shop with class Order. It starts the host session and opens that folder
 * as the project, then checks nodes made inside a container on a diagram and the namespace chooser
 * dialog. Dispose closes the project before it deletes the folder. It also puts back the working
 * directory that was read when the test object was built.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.DesignPatterns.UI.Transform;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// Containers of a user's C# project from the start, diagrams made behind the licence check as
	/// the model makes them: nodes made in a system boundary and a composite state, and DesignPatterns'
	/// namespace chooser. Namespace Shop holds Order.
	/// </summary>
	[Collection("Start")]
	public class ContainerTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "containers-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// This is the working directory at construction. Dispose sets it back, so a change made
		/// while the project was open does not carry over to later tests in the collection.
		/// </summary>
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;

		public ContainerTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			// This runs after both files are written, so Shop.cs is in the folder when the project
			// is opened.
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Opens the diagram by its ID and finds the reference on it whose origin is the element.
		/// It returns the display box of that reference's diagram element, so the element must have
		/// a reference on that diagram.
		/// </summary>
		private static Rectangle Box(ReferenceCollection diagram, Entity element)
		{
			return DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService
				.getDiagramElement(diagram.FindReferenceForOrigin(element).getUniqueName().getID()).Shape.DisplayBox;
		}

		[Fact]
		public void Nodes_made_in_a_container_lie_inside_it()
		{
			foreach (string kind in new[] { "Use Case Diagram", "State Diagram" })
			{
				// A use case diagram gets a system boundary as its container, and a state diagram
				// gets a state. The action then makes a use case or a state inside it.
				ReferenceCollection diagram = m_project.createChildReferenceCollection(kind, null);
				string d = ModelAccess.QualifiedName(diagram), action = kind == "State Diagram" ? "$create_state" : "$create_usecase";
				HostSession.Run(kind == "State Diagram" ? "$create_state" : "$create_system_boundary", d);
				// Single expects the new diagram to hold exactly one child entity, the container
				// just made.
				Entity container = diagram.getChildEntities().Cast<Entity>().Single();
				for (int i = 0; i < 3; i++)
				{
					// Each of the three rounds checks the newest node, the container's last child,
					// so every node made is tested and not only the first.
					Assert.StartsWith(action + ": done", HostSession.Run(action, ModelAccess.QualifiedName(container)));
					Rectangle outer = Box(diagram, container), made = Box(diagram, container.getChildEntities().Cast<Entity>().Last());
					Assert.True(outer.Contains(made), outer + " " + made);
				}
			}
		}

		[Fact]
		public void Namespace_chooser_lists_the_namespaces_and_takes_one()
		{
			NamespaceChooser chooser = new NamespaceChooser("Choose Namespace", null);
			// Answering shows the chooser and hands the form to the callback. The callback selects
			// Shop under the project's node and returns the accept button to press, and the dialog
			// must end with OK.
			Assert.Equal(DialogResult.OK, SdrTests.Answering(() => chooser.ShowDialog(), form =>
			{
				TreeView tree = SdrTests.Find<TreeView>(form);
				TreeNode project = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == m_project.getName());
				tree.SelectedNode = project.Nodes.Cast<TreeNode>().Single(n => n.Text == "Shop");
				return (Button)form.AcceptButton;
			}));
			Assert.Equal("Shop", chooser.SelectedElement.getName());
		}
	}
}
