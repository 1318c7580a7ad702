/*
 * Starts a project with one class, Demo.Shape. It checks that elements made or undone by commands,
 * and source edits written by hand, leave the model, its diagrams and the model file as expected,
 * often across a close and reopen. Box finds an element's node on a diagram and returns its
 * bounds.
 */
using System;
using System.Drawing;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Edits from the program's start (nodes made in nodes, undo) and by hand in the sources, seen on the next start.</summary>
	[Collection("Start")]
	public class EditTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "edits-" + Guid.NewGuid().ToString("N"));
		private readonly string m_file;
		private Entity m_project;

		public EditTests()
		{
			m_file = Path.Combine(m_folder, "Shape.cs");
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(m_file, "namespace Demo\n{\n    public class Shape\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static Element Find(string name)
		{
			return ModelAccess.getInstance().FindByName(name);
		}

		private static Rectangle Box(ReferenceCollection diagram, string element)
		{
			// It goes from the element's ID to the diagram's reference to it, then from that
			// reference's ID to its diagram element and that shape's display box.
			return DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService
				.getDiagramElement(diagram.findReference(Find(element).getUniqueName().getID()).getUniqueName().getID()).Shape.DisplayBox;
		}

		[Fact]
		public void Node_made_in_a_node_the_diagram_holds_stays_where_it_was_dropped()
		{
			// The ID is kept to find the diagram again after the reopen.
			int id = m_project.createChildReferenceCollection("Use Case Diagram", null).getUniqueName().getID();
			HostSession.Run("$create_system_boundary", "UseCaseDiagram1");
			Assert.Equal("$create_usecase: done", HostSession.Run("$create_usecase", "SystemBoundary1"));
			HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().findElement(id);
			Rectangle boundary = Box(diagram, "SystemBoundary1"), useCase = Box(diagram, "UseCase1");
			// The use case's top-left must lie past a third of the boundary's width and height: a
			// boundary at X 0 that is 300 wide needs the use case at X above 100. The message
			// shows both boxes.
			Assert.True(useCase.X > boundary.X + boundary.Width / 3 && useCase.Y > boundary.Y + boundary.Height / 3, boundary + " " + useCase);
		}

		[Fact]
		public void Class_and_destructor_made_and_undone_leave_the_model_with_their_source()
		{
			string name = m_project.getName();
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			HostSession.Run("$create_class", name);
			Assert.Equal("$create_destructor: done (" + name + ".Class1.~Class1)", HostSession.Run("$create_destructor", name + ".Class1"));
			// Undos go in reverse: the first removes the destructor, the second the class.
			undo.Undo();
			Assert.Null(Find(name + ".Class1.~Class1"));
			undo.Undo();
			Assert.Null(Find(name + ".Class1"));
			HostSession.CloseProject();
			// After closing, the model file must no longer name Class1.
			Assert.DoesNotContain("Class1", File.ReadAllText(Path.Combine(m_folder, ModelAccess.ModelFileName)));
		}

		[Fact]
		public void Class_keeps_its_element_and_diagram_node_when_another_is_written_by_hand_where_it_stood()
		{
			Element shape = Find(m_project.getName() + ".Demo.Shape");
			m_project.createChildReferenceCollection("Class Diagram", null).addReference((Entity)shape, null);
			HostSession.CloseProject();
			// Circle is written by hand just before Shape, where Shape's declaration began.
			File.WriteAllText(m_file, File.ReadAllText(m_file).Replace("public class Shape", "public class Circle\n    {\n    }\n\n    public class Shape"));
			HostSession.OpenProject(m_folder);
			// Shape keeps the ID captured before the close, and ClassDiagram1 still references it.
			Assert.Equal(shape.getUniqueName().getID(), Find(m_project.getName() + ".Demo.Shape").getUniqueName().getID());
			Assert.NotNull(((ReferenceCollection)Find("ClassDiagram1")).findReference(shape.getUniqueName().getID()));
		}
	}
}
