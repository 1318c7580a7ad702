/*
 * Runs commands by name through HostSession.Run, each given a target as a qualified element name
 * or a diagram ID. It checks the returned status (done, disabled or not applicable, with the new
 * element's name in parentheses on some) against the model, looked up by FindByName, and against
 * the sources on disk. The constructor writes a C# and a VB.NET folder, starts the session and
 * opens only the C# project. Tests that reach the VB one open it themselves and reopen it to read
 * what was written back. Undo goes through IUndoService.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>The platform's edit commands (delete, copy and paste, open source) and the member commands of C# types, run from the program's start on a C# and a VB.NET project.</summary>
	[Collection("Start")]
	public class CommandTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "commands-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "commands-vb-" + Guid.NewGuid().ToString("N"));
		private readonly string m_csFile, m_vbFile;
		private Entity m_project;

		public CommandTests()
		{
			m_csFile = Path.Combine(m_cs, "Zoo.cs");
			m_vbFile = Path.Combine(m_vb, "Shop.vb");
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// The C# file holds one type of each kind the member commands are tried on: classes,
			// an interface, a struct and an enum with one value.
			File.WriteAllText(m_csFile, "namespace Zoo\n{\n\tpublic class Animal\n\t{\n\t\tpublic Animal()\n\t\t{\n\t\t}\n\n\t\tpublic virtual void Eat()\n\t\t{\n\t\t}\n\t}\n\n"
				+ "\tpublic class Lion : Animal\n\t{\n\t}\n\n\tpublic interface IKeeper\n\t{\n\t}\n\n\tpublic struct Cage\n\t{\n\t}\n\n\tpublic enum Food\n\t{\n\t\tMeat\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Shop.vbproj"), "<Project />");
			// GetTickCount is a Declare Function, the member whose copy is expected to be
			// disabled; Basket is the class that is deleted and copied.
			File.WriteAllText(m_vbFile, "Namespace Shop\n    Public Module Program\n        Declare Function GetTickCount Lib \"kernel32\" () As Integer\n\n        Public Sub Main()\n        End Sub\n    End Module\n\n"
				+ "    Public Class Basket\n        Private count As Integer\n\n        Public Function Total() As Integer\n            Return count\n        End Function\n    End Class\nEnd Namespace\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private static Element Find(string name)
		{
			// The tests expect null here for a name no longer in the model.
			return ModelAccess.getInstance().FindByName(name);
		}

		[Fact]
		public void Delete_takes_a_type_out_of_the_model_and_its_sources_as_one_undoable_command()
		{
			string cs = m_project.getName();
			// Lion is put on a new class diagram first, so the delete acts on a type a diagram
			// also references.
			m_project.createChildReferenceCollection("Class Diagram", null).addReference((Entity)Find(cs + ".Zoo.Lion"), null);
			Assert.Equal("$delete: done", HostSession.Run("$delete", cs + ".Zoo.Lion"));
			Assert.Null(Find(cs + ".Zoo.Lion"));
			Assert.DoesNotContain("Lion", File.ReadAllText(m_csFile));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.NotNull(Find(cs + ".Zoo.Lion"));
			Assert.Contains("public class Lion : Animal", File.ReadAllText(m_csFile));
			// The project itself is no target for delete; it reports disabled.
			Assert.Equal("$delete: disabled", HostSession.Run("$delete", cs));

			string vb = HostSession.OpenProject(m_vb).getName();
			Assert.Equal("$delete: done", HostSession.Run("$delete", vb + ".Shop.Basket"));
			// Reopening reloads the VB project, so the checks below see what the delete left in
			// the model, the source and the model file.
			HostSession.OpenProject(m_vb);
			Assert.Null(Find(vb + ".Shop.Basket"));
			Assert.DoesNotContain("Basket", File.ReadAllText(m_vbFile));
			Assert.DoesNotContain("Basket", File.ReadAllText(Path.Combine(m_vb, ModelAccess.ModelFileName)));
		}

		[Fact]
		public void Copy_pasted_into_a_namespace_is_a_new_declaration_under_a_name_not_used_there()
		{
			string cs = m_project.getName();
			Assert.Equal("$copy: done", HostSession.Run("$copy", cs + ".Zoo.Animal"));
			// Animal is taken in Zoo, so the copy is named Animal1, written to its own Animal1.cs,
			// and its constructor renamed with it.
			Assert.Equal("$paste: done (" + cs + ".Zoo.Animal1)", HostSession.Run("$paste", cs + ".Zoo"));
			string copy = File.ReadAllText(Path.Combine(m_cs, "Animal1.cs"));
			Assert.Contains("public class Animal1", copy);
			Assert.Contains("public Animal1()", copy);
			Assert.NotNull(Find(cs + ".Zoo.Animal1.Eat"));
			Assert.NotNull(Find(cs + ".Zoo.Animal"));

			string vb = HostSession.OpenProject(m_vb).getName();
			Assert.Equal("$copy: disabled", HostSession.Run("$copy", vb + ".Shop.Program.GetTickCount"));
			HostSession.Run("$copy", vb + ".Shop.Basket");
			Assert.Equal("$paste: done (" + vb + ".Shop.Basket1)", HostSession.Run("$paste", vb + ".Shop"));
			HostSession.OpenProject(m_vb);
			Assert.NotNull(Find(vb + ".Shop.Basket1.Total"));
			Assert.Contains("Public Class Basket1", File.ReadAllText(Path.Combine(m_vb, "Basket1.vb")));
			// The newline keeps this from matching Basket1, showing the original class is still
			// there.
			Assert.Contains("Public Class Basket\n", File.ReadAllText(m_vbFile));
		}

		[Fact]
		public void Open_source_shows_the_declaration_in_the_editor_from_the_start_and_on_a_double_click()
		{
			Assert.Equal("$open_source: done", HostSession.Run("$open_source", m_project.getName() + ".Zoo.Animal.Eat"));
			Assert.StartsWith("public virtual void Eat()", Caret());

			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			Reference lion = diagram.addReference((Entity)Find(m_project.getName() + ".Zoo.Lion"), null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			IDiagramElement node = view.DiagramService.getDiagramElement(lion.getUniqueName().getID());
			Rectangle box = node.Shape.DisplayBox;
			SEResizeHandle corner = new SEResizeHandle((INodeShape)node.Shape, RelativeLocator.SE);
			corner.DiagramView = view;
			corner.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, box.Right, box.Bottom, 0));
			// The south-east handle is dragged 40 pixels right and down, so the node grows past
			// its old box.
			corner.MouseDrag(new MouseEventArgs(MouseButtons.Left, 1, box.Right + 40, box.Bottom + 40, 0));
			corner.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, box.Right + 40, box.Bottom + 40, 0));
			BaseEventHandler handler = new BaseEventHandler();
			handler.DiagramView = view;
			foreach (int clicks in new int[] { 1, 2 })
			{
				// The point is 30 pixels below the old bottom, inside only the grown box: for a
				// box ending at Y 200, clicks go to Y 230 while the node now reaches 240. A single
				// click and then a double click are sent, each as down then up.
				handler.MouseDown(new MouseEventArgs(MouseButtons.Left, clicks, box.X + 10, box.Bottom + 30, 0));
				handler.MouseUp(new MouseEventArgs(MouseButtons.Left, clicks, box.X + 10, box.Bottom + 30, 0));
			}
			Assert.StartsWith("public class Lion", Caret());

			Assert.StartsWith("$create_class: done", HostSession.Run("$create_class", m_project.getName()));
			// The new class is Class1, and open_source opens its own file in the C# folder.
			Assert.Equal("$open_source: done", HostSession.Run("$open_source", m_project.getName() + ".Class1"));
			Assert.Equal(Path.Combine(m_cs, "Class1.cs"), HostSession.Dte.ActiveDocument.FullName);
		}

		private string Caret()
		{
			EnvDTE.Document document = HostSession.Dte.ActiveDocument;
			Assert.Equal(m_csFile, document.FullName);
			// DTE's AbsoluteCharOffset is one-based, so 1 is taken off to index the file's text.
			// The result runs from the caret to the file's end.
			return File.ReadAllText(m_csFile).Substring(((EnvDTE.TextSelection)document.Selection).TopPoint.AbsoluteCharOffset - 1);
		}

		[Fact]
		public void CSharp_type_offers_the_member_commands_its_kind_may_hold_and_they_write_the_member()
		{
			string cs = m_project.getName();
			m_project.createChildReferenceCollection("Class Diagram", null).addReference((Entity)Find(cs + ".Zoo.Lion"), null);
			foreach (string member in new string[] { "attribute", "operation", "constructor", "property", "indexer", "event" })
				Assert.StartsWith("$create_" + member + ": done", HostSession.Run("$create_" + member, cs + ".Zoo.Lion"));
			string lion = File.ReadAllText(m_csFile);
			foreach (string written in new string[] { "public int Attribute1;", "public void Operation1()", "public Lion()", "public int Property1 { get; set; }", "public int this[int index]", "public event System.EventHandler Event1;" })
				Assert.Contains(written, lion);
			// An interface takes no attribute and a struct no constructor, both reported as not
			// applicable. An interface still takes an operation, and an enum a value.
			Assert.Equal("$create_attribute: not applicable", HostSession.Run("$create_attribute", cs + ".Zoo.IKeeper"));
			Assert.Equal("$create_constructor: not applicable", HostSession.Run("$create_constructor", cs + ".Zoo.Cage"));
			Assert.Equal("$create_operation: done (" + cs + ".Zoo.IKeeper.Operation1)", HostSession.Run("$create_operation", cs + ".Zoo.IKeeper"));
			Assert.Equal("$create_enumvalue: done (" + cs + ".Zoo.Food.EnumValue1)", HostSession.Run("$create_enumvalue", cs + ".Zoo.Food"));
			Assert.Equal("$delete: done", HostSession.Run("$delete", cs + ".Zoo.Food.Meat"));
			// With Meat deleted, EnumValue1 must be Food's only value.
			Assert.Matches(@"enum Food\s*\{\s*EnumValue1\s*\}", File.ReadAllText(m_csFile));
		}
	}
}
