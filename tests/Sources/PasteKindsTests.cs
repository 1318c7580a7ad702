/*
 * Runs three end-to-end checks on a project opened from a new temporary folder: pasting objects on
 * a sequence diagram, moving classes between namespaces by cut and paste, and applying a VB.NET
 * templet. Each test first writes its sources into the folder and opens it through HostSession. It
 * then drives actions by name, through HostSession.Run or the action registry, and inspects both
 * the model and the files written back. The constructor creates the folder and starts the session,
 * and Dispose closes the project before deleting the folder recursively. The Collection attribute
 * keeps these tests from running in parallel with the other Start tests in xUnit.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// Paste from the program's start on a sequence diagram (made behind the licence check, as a user's model
	/// holds one), a class moved back into the namespace it came from, and a VB.NET templet saved from a class
	/// with a property and applied (both behind the check).
	/// </summary>
	[Collection("Start")]
	public class PasteKindsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance per test, so each test gets its own folder; the "N" format
		/// gives 32 hex digits with no dashes.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "pastekinds-" + Guid.NewGuid().ToString("N"));

		public PasteKindsTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Paste_on_a_sequence_diagram_keeps_objects_in_the_diagram_and_a_copy_keeps_its_class()
		{
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			Entity project = HostSession.OpenProject(m_folder);
			// Qualified names are the project's name plus the dotted namespace and type path, and
			// the cast expects the namespace to be an Entity.
			Entity shop = (Entity)ModelAccess.getInstance().FindByName(project.getName() + ".Shop");
			ReferenceCollection none;
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_sequence_diagram");
			// The out value from Subject becomes the context's diagram argument, so the subject
			// and its diagram come from one lookup.
			ActionContext context = HostSession.Context(create, HostSession.Subject(project.getName() + ".Shop", out none), none, null);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			// The action reports it is not applicable, yet Apply must still create the diagram
			// when it is called directly.
			Assert.False(create.CanApply(context));
			Assert.True(create.Apply(context));
			// Last() takes the newest reference collection under Shop, which assumes the created
			// diagram is added after any others.
			ReferenceCollection diagram = shop.getChildEntities().OfType<ReferenceCollection>().Last();
			string d = ModelAccess.QualifiedName(diagram);
			// The two objects are expected to be named Object1 and Object2, and every later path
			// depends on those names.
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			IAction list = ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.choose_class_dynamic");
			// Dynamic choose-class entries are named by the action's prefix plus a counter. The
			// private _actionCounter is read by reflection and one is added to name the next
			// entry: a counter of 4 gives "...choose_class_dynamic5". This breaks if the field is
			// renamed or is no longer an int.
			string entry = "$diagram.interaction.choose_class_dynamic" + ((int)list.GetType().GetField("_actionCounter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list) + 1);
			// Running the entry on Object2 gives it a class, which the copy must still link to
			// later.
			Assert.Equal(entry + ": done", HostSession.Run(entry, d + ".Object2"));

			// Only the prefix of the copy's paste output is checked, but the output of pasting the
			// cut object must match exactly.
			HostSession.Run("$copy", d + ".Object2");
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", d));
			HostSession.Run("$cut", d + ".Object1");
			Assert.Equal("$paste: done", HostSession.Run("$paste", d));

			// Only children with metaclass "Object" count: two originals plus one copy make three,
			// because the cut object is moved within the same diagram.
			Entity[] objects = diagram.getChildEntities().OfType<Entity>().Where(e => e.getUniqueName().getMetaclass() == "Object").ToArray();
			Assert.Equal(3, objects.Length);
			// Pasted objects belong to the diagram, so none may appear among the namespace's own
			// children.
			Assert.DoesNotContain(shop.getChildEntities().OfType<Entity>(), e => e.getUniqueName().getMetaclass() == "Object");
			// The copy is the one object named neither Object1 nor Object2, and Single fails if
			// the paste reused a name.
			Entity copy = objects.Single(o => o.getName() != "Object1" && o.getName() != "Object2");
			// The copy must hold exactly one link, and its destination must be Order.
			Assert.Equal(project.getName() + ".Shop.Order", ModelAccess.QualifiedName(copy.getChildEntities().OfType<Link>().Single().Destination));
			string other = Host.ToolStateChooserTests.Diagram(project, "$create_sequence_diagram");
			// Cutting Object1 to a second sequence diagram must remove its reference from the
			// first one, which is checked by the object's unique id.
			HostSession.Run("$cut", d + ".Object1");
			Assert.Equal("$paste: done", HostSession.Run("$paste", other));
			Assert.Null(diagram.findReference(objects.Single(o => o.getName() == "Object1").getUniqueName().getID()));
		}

		[Fact]
		public void A_class_moved_back_into_its_namespace_writes_each_using_once()
		{
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\n{\n    public class Animal\n    {\n    }\n\n    public class Cow : Animal\n    {\n    }\n\n    public class Hen : Animal\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Farm.cs"), "namespace Farm\n{\n    public class Barn\n    {\n    }\n}\n");
			string p = HostSession.OpenProject(m_folder).getName() + ".";
			// The moves run in order: Cow to Farm, then its base Animal to Farm, then Cow back to
			// Zoo, and the sources must compile after each step.
			foreach (string[] move in new[] { new[] { "Zoo.Cow", "Farm" }, new[] { "Zoo.Animal", "Farm" }, new[] { "Farm.Cow", "Zoo" } })
			{
				HostSession.Run("$cut", p + move[0]);
				Assert.Equal("$paste: done", HostSession.Run("$paste", p + move[1]));
				Assert.Empty(StructMoveTests.Errors(m_folder, false));
			}
			// By this point Cow lives in its own file, Cow.cs; carriage returns are stripped so
			// the check works with either line ending.
			string moved = File.ReadAllText(Path.Combine(m_folder, "Cow.cs")).Replace("\r", "");
			// Cow is back in Zoo but its base Animal is now in Farm, so the file needs both
			// usings, each written once, before the namespace.
			Assert.StartsWith("using Zoo;\nusing Farm;\n\nnamespace Zoo", moved);
		}

		[Fact]
		public void A_VB_templet_saved_from_a_class_keeps_its_property_get_body_when_applied()
		{
			// An empty vbproj makes the folder open as a VB.NET project, as the other VB tests
			// here do.
			File.WriteAllText(Path.Combine(m_folder, "Weather.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Weather.vb"), "Namespace Weather\n    Public Class Sensor\n        Private reading As Double\n\n"
				+ "        Public Property Level() As Double\n            Get\n                Dim twice As Double = reading * 2\n                Return twice\n            End Get\n            Set(ByVal value As Double)\n                reading = value / 2\n            End Set\n        End Property\n    End Class\nEnd Namespace\n");
			Entity project = HostSession.OpenProject(m_folder);
			// A helper from the templet tests saves Sensor as VbSensorTemplet and then applies it.
			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(project.getName() + ".Weather", "Sensor", "VbSensorTemplet");

			// The applied copy is expected in Sensor1.vb, and Single fails if there is none or
			// more than one. Lines are trimmed and joined with \n so indentation and line endings
			// do not affect the match.
			string applied = string.Join("\n", File.ReadAllLines(Directory.GetFiles(m_folder, "Sensor1.vb").Single()).Select(l => l.Trim()));
			// The get body must come through line for line; the expected Set header has no ByVal.
			Assert.Contains("Get\nDim twice As Double = reading * 2\nReturn twice\nEnd Get\nSet(value As Double)\nreading = value / 2\nEnd Set\nEnd Property", applied);
			// Passing true makes Errors compile the sources as VB.NET.
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
		}
	}
}
