/*
 * Renders default package diagrams of a small C# project to PNG and checks the drawn boxes and
 * model references. The constructor writes a project file and Zoo.cs, with namespace Zoo
 * (interface IFeedable, class Dog implementing it, delegate FedHandler) and namespace Zoo.Shop
 * (class Till), then starts the session and opens the folder. Box reads an element's display box
 * on a named diagram. Tests call HostSession.Png first, then read shapes, pixels or references.
 */
using System;
using System.Drawing;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// What a user sees of a C# project's default diagrams drawn from the start.
	/// </summary>
	[Collection("Start")]
	public class UserDrawTests : IDisposable
	{
		/// <summary>
		/// Unique per instance; Dispose removes it with everything under it, including the VB.NET
		/// project one test makes inside it.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "userdraw-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly string m_project;

		public UserDrawTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\n{\n    public interface IFeedable { }\n    public class Dog : IFeedable { }\n    public delegate void FedHandler();\n}\nnamespace Zoo.Shop\n{\n    public class Till { }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder).getName();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Looks up the diagram and the model element by qualified name, then returns the box of
		/// the reference that shows that element.
		/// </summary>
		private static Rectangle Box(string diagram, string element)
		{
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			Entity entity = (Entity)ModelAccess.getInstance().FindByName(element);
			return ((IShape)DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin(entity).getUniqueName().getID()).Shape).DisplayBox;
		}

		[Fact]
		public void Type_names_stay_inside_their_boxes()
		{
			string png = Path.Combine(m_folder, "zoo.png"), diagram = m_project + ".Zoo.PackageDiagram1";
			HostSession.Png(diagram, png);
			using (Bitmap picture = new Bitmap(png))
				foreach (string type in new[] { "IFeedable", "Dog", "FedHandler" })
				{
					Rectangle box = Box(diagram, m_project + ".Zoo." + type);
					// Scans the column one pixel inside the right edge, skipping the top row.
					// Every pixel there needs a red value above 200, so a dark glyph crossing the
					// edge fails the test, reporting the type, box and row.
					for (int y = box.Top + 1; y < box.Bottom; y++)
						Assert.True(picture.GetPixel(box.Right - 1, y).R > 200, type + " " + box + " at " + y);
				}
		}

		[Fact]
		public void Empty_note_made_on_a_default_diagram_holds_a_line_below_its_folded_corner()
		{
			string diagram = m_project + ".Zoo.PackageDiagram1";
			// The diagram is rendered once before the note is made, so the note lands on a diagram
			// already drawn.
			HostSession.Png(diagram, Path.Combine(m_folder, "zoo.png"));
			Assert.Equal("$create_note: done", HostSession.Run("$create_note", diagram));
			Rectangle note = Box(diagram, m_project + ".Zoo.Note1");
			// The note's box must be at least 26 high.
			Assert.True(note.Height >= 16 + 10, note.ToString());
		}

		[Fact]
		public void VbNet_interface_on_a_default_diagram_is_a_box_without_a_circle()
		{
			// The VB.NET project sits in a subfolder of this test's folder, so Dispose deletes it
			// too.
			string folder = Path.Combine(m_folder, "Farm");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Farm.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(folder, "Farm.vb"), "Namespace Crops\n    Public Interface IGrowable\n        Sub Grow()\n    End Interface\nEnd Namespace\n");
			string project = HostSession.OpenProject(folder).getName(), diagram = project + ".Crops.PackageDiagram1";
			HostSession.Png(diagram, Path.Combine(m_folder, "farm.png"));
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			IShape shape = DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin((Entity)ModelAccess.getInstance().FindByName(project + ".Crops.IGrowable")).getUniqueName().getID()).Shape;
			// The interface shape keeps its circle in a private field; the circle must exist but
			// be hidden.
			IShape circle = (IShape)shape.GetType().GetField("circleShape", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(shape);
			Assert.False(circle.Visible);
		}

		[Fact]
		public void Type_cut_and_pasted_into_another_namespace_leaves_its_old_namespace_diagram()
		{
			string diagram = m_project + ".Zoo.PackageDiagram1";
			HostSession.Png(diagram, Path.Combine(m_folder, "zoo.png"));
			// Dog is held before the cut so its unique id can be looked up afterwards.
			Entity dog = (Entity)ModelAccess.getInstance().FindByName(m_project + ".Zoo.Dog");
			Assert.Equal("$cut: done", HostSession.Run("$cut", m_project + ".Zoo.Dog"));
			Assert.Equal("$paste: done", HostSession.Run("$paste", m_project + ".Zoo.Shop"));
			// The old namespace's diagram must no longer hold a reference with Dog's id.
			Assert.Null(((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).findReference(dog.getUniqueName().getID()));
			// The Shop diagram is rendered before the check that it now shows Dog.
			HostSession.Png(m_project + ".Zoo.Shop.PackageDiagram1", Path.Combine(m_folder, "shop.png"));
			Assert.NotNull(((ReferenceCollection)ModelAccess.getInstance().FindByName(m_project + ".Zoo.Shop.PackageDiagram1")).findReference(dog.getUniqueName().getID()));
		}
	}
}
