/*
 * Drives a C# project, built from one Shapes.cs file, through the host session and checks both the
 * resulting .cs text and what the model reads back. The tests use named commands through
 * HostSession.Run, direct model calls, patterns, diagrams, undo and documentation generation. Many
 * tests check twice through Reopen: once keeping the model file, and once deleting it so the model
 * is rebuilt from the sources alone, which proves the edit reached the files. The constructor
 * writes the sources, starts the session and opens the folder. Dispose closes the project,
 * restores the working directory and deletes the folder.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A C# project's model and its sources, through the program's start: what is made, moved and
	/// documented in the model reaches the .cs files and comes back from them.
	/// </summary>
	[Collection("Start")]
	public class SourcesTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "sources-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Restored in Dispose, so any change the session makes to the current directory does not
		/// carry over into later tests.
		/// </summary>
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private Entity m_project;

		public SourcesTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Shapes"));
			// Circle derives from Shape, which implements IDrawable, giving one inheritance and
			// one implementation; Square stands alone. Several tests rely on this layout.
			File.WriteAllText(Path.Combine(m_folder, "Shapes", "Shapes.cs"),
				"namespace Geometry\n{\n    public interface IDrawable { }\n\n    public class Shape : IDrawable { }\n\n    public class Circle : Shape { }\n\n    public class Square { }\n}\n");
			HostSession.Start();
			Open();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Read on each use, because every Open replaces m_project.
		/// </summary>
		private string Name { get { return m_project.getName(); } }

		/// <summary>Closes the project (its model kept in the folder) and opens it again, as the next run does.</summary>
		private void Open()
		{
			// The result replaces m_project, so Name and Find follow the project just opened.
			m_project = HostSession.OpenProject(m_folder);
		}

		/// <summary>The next run: the model file kept, or (as a new user's first run) only the sources.</summary>
		private void Reopen(bool keepModel)
		{
			HostSession.CloseProject();
			// Without the model file the next open has only the sources to build the model from.
			if (!keepModel)
				File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
			Open();
		}

		private Entity Find(string path)
		{
			// The as cast gives null when no element has that name, which the Assert.Null checks
			// rely on.
			return ModelAccess.getInstance().FindByName(Name + "." + path) as Entity;
		}

		private int Children(string path, string metaclass)
		{
			// Counts only the direct children whose metaclass matches. For example, Square with
			// one constructor and one attribute gives 1 for "Constructor". If the path is not
			// found, Find returns null and the loop throws.
			int n = 0;
			foreach (Element child in Find(path).getChildEntities())
				n += child.getUniqueName().getMetaclass() == metaclass ? 1 : 0;
			return n;
		}

		private string Source(string file)
		{
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		[Fact]
		public void Created_types_are_written_into_source_files_and_read_back_from_them()
		{
			string[] kinds = { "class", "interface", "struct", "enum", "delegate" };
			foreach (string kind in kinds)
				Assert.StartsWith("$create_" + kind + ": done", HostSession.Run("$create_" + kind, Name));
			// A type created at the root gets its own file in the folder, with no namespace around
			// it.
			Assert.Equal("public class Class1\n{\n}\n", Source("Class1.cs"));
			Assert.Equal("public delegate void Delegate1();\n", Source("Delegate1.cs"));
			HostSession.CloseProject();
			// The model file is removed, so the lookups below succeed only if the five files are
			// parsed back.
			File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
			Open();
			foreach (string kind in kinds)
			{
				// Capitalises the kind to get the metaclass: "struct" gives "Struct", so the type
				// is Struct1 in Struct1.cs.
				string metaclass = char.ToUpperInvariant(kind[0]) + kind.Substring(1);
				Element read = ModelAccess.getInstance().FindByName(Name + "." + metaclass + "1");
				Assert.Equal(metaclass, read.getUniqueName().getMetaclass());
				// The $file property holds the full path of the declaring source file.
				Assert.Equal(Path.Combine(m_folder, metaclass + "1.cs"), read.getPropertyValue("$file"));
			}
		}

		[Fact]
		public void Paste_is_refused_where_the_sources_inherit_and_allowed_once_they_no_longer_do()
		{
			HostSession.Run("$cut", Name + ".Geometry.Shape");
			// While Circle's source inherits Shape, pasting Shape into Circle is refused; the next
			// pair does the same for IDrawable and Shape, which implements it.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", Name + ".Geometry.Circle"));
			HostSession.Run("$cut", Name + ".Geometry.IDrawable");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", Name + ".Geometry.Shape"));
			HostSession.CloseProject();
			// Removes the only " : Shape" in the text, so Circle no longer inherits. Shape's " :
			// IDrawable" is not touched.
			File.WriteAllText(Path.Combine(m_folder, "Shapes", "Shapes.cs"), Source("Shapes/Shapes.cs").Replace(" : Shape", ""));
			Open();
			HostSession.Run("$cut", Name + ".Geometry.Shape");
			// After the reopen the sources no longer tie Circle to Shape, so the same paste
			// succeeds.
			Assert.Equal("$paste: done", HostSession.Run("$paste", Name + ".Geometry.Circle"));
		}

		[Fact]
		public void A_diagram_showing_classes_shows_the_inheritance_written_in_their_sources()
		{
			Entity shape = (Entity)ModelAccess.getInstance().FindByName(Name + ".Geometry.Shape");
			Entity circle = (Entity)ModelAccess.getInstance().FindByName(Name + ".Geometry.Circle");
			// The diagram is created under Shape's parent, the Geometry package, and both classes
			// are added to it.
			ReferenceCollection diagram = shape.getParent().createChildReferenceCollection("Class Diagram", null);
			diagram.addReference(shape, null);
			diagram.addReference(circle, null);
			Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			// The loop keeps the last reference whose entity is a Link; if there is none,
			// generalization stays null and the next assertion throws.
			Link generalization = null;
			foreach (Reference r in diagram.AllReferences)
				generalization = r.getEntity() as Link ?? generalization;
			Assert.Equal("Generalization Link", generalization.getUniqueName().getMetaclass());
			// Source is the derived class and Destination its base, matching Circle : Shape in the
			// file.
			Assert.Same(circle, generalization.Source);
			Assert.Same(shape, generalization.Destination);
		}

		[Fact]
		public void Paste_moves_the_class_in_the_sources_so_the_next_run_shows_it_once()
		{
			HostSession.Run("$cut", Name + ".Geometry.Square");
			Assert.Equal("$paste: done", HostSession.Run("$paste", Name + ".Geometry.Circle"));
			// The Replace chain flattens the nested layout onto one line: newlines become spaces,
			// and the two passes turn a run of four spaces into two, then one.
			Assert.Contains("public class Circle : Shape { public class Square { }", Source("Shapes/Shapes.cs").Replace("\n", " ").Replace("  ", " ").Replace("  ", " "));
			HostSession.Run("$cut", Name + ".Geometry.Circle");
			Assert.Equal("$paste: done", HostSession.Run("$paste", Name));
			// Moving Circle to the root writes it to a new Circle.cs with its base clause and
			// takes it out of Shapes.cs; Square, nested inside it, moves along.
			Assert.Contains("public class Circle : Shape", Source("Circle.cs"));
			Assert.DoesNotContain("Circle", Source("Shapes/Shapes.cs"));
			foreach (bool keepModel in new bool[] { true, false })
			{
				HostSession.CloseProject();
				if (!keepModel)
					File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
				Open();
				Entity circle = (Entity)ModelAccess.getInstance().FindByName(Name + ".Circle");
				// Assert.Same checks that the reloaded parent is the very project entity just
				// opened.
				Assert.Same(m_project, circle.getParent());
				Assert.Equal(Path.Combine(m_folder, "Circle.cs"), circle.getPropertyValue("$file"));
				int squares = 0;
				// Exactly one Square child proves that the nested class is not read twice, once
				// from the model and once from the sources.
				for (Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration e = circle.children(); e.hasMoreElements(); )
					squares += e.next().getName() == "Square" ? 1 : 0;
				Assert.Equal(1, squares);
				Assert.Null(ModelAccess.getInstance().FindByName(Name + ".Geometry.Circle"));
			}
		}

		[Fact]
		public void Members_made_in_the_model_are_written_into_their_class_and_read_back_once()
		{
			Assert.StartsWith("$create_destructor: done", HostSession.Run("$create_destructor", Name + ".Geometry.Circle"));
			// Circle now has a destructor, so a second one is refused.
			Assert.Equal("$create_destructor: disabled", HostSession.Run("$create_destructor", Name + ".Geometry.Circle"));
			Find("Geometry.Square").createChildEntity("Constructor", null);
			// The template carries TypeName, so the new attribute is typed double; it gets the
			// default name Attribute1.
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setPropertyValue("TypeName", "double");
			Find("Geometry.Square").createChildEntity("Attribute", template);
			Assert.Contains("~Circle()", Source("Shapes/Shapes.cs"));
			Assert.Contains("public double Attribute1;", Source("Shapes/Shapes.cs"));
			foreach (bool keepModel in new bool[] { true, false })
			{
				Reopen(keepModel);
				Assert.Equal(1, Children("Geometry.Circle", "Destructor"));
				// A constructor is named after its class, so it is found as Square.Square.
				Assert.Equal("Square", Find("Geometry.Square.Square").getName());
				Assert.Equal(1, Children("Geometry.Square", "Constructor"));
				Assert.Equal(1, Children("Geometry.Square", "Attribute"));
			}
			// Still refused after both reloads, because the destructor was read back from the
			// source.
			Assert.Equal("$create_destructor: disabled", HostSession.Run("$create_destructor", Name + ".Geometry.Circle"));
		}

		[Fact]
		public void Classes_members_and_fields_made_by_patterns_are_written_into_the_sources()
		{
			IPattern observer = PatternManagerAccess.Manager.GetPattern("Observer");
			// The pattern's container is given by the Geometry package's ID. Prepare then builds a
			// PropertyGrid whose SelectedObject holds the settings; the settings are set through
			// TypeDescriptor because their type is not known here.
			observer.GetProperties()["$container"] = Find("Geometry").getUniqueName().getID();
			Assert.True(observer.Prepare());
			object grid = ((System.Windows.Forms.PropertyGrid)observer.GetProperties()["$ui"]).SelectedObject;
			System.ComponentModel.TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, "Stock");
			Assert.True(observer.CanApply() && observer.Apply());
			// An association from Square to Circle writes a private field in Square, named circle
			// after its type.
			PatternManagerAccess.Manager.CreateLinkByPattern(PatternManagerAccess.Manager.GetPattern("Association"), Find("Geometry.Square"), Find("Geometry.Circle"));
			Assert.Contains("private Circle circle;", Source("Shapes/Shapes.cs"));
			// Only the sources remain, so Stock.Attach, IObserver and Square.circle are found only
			// if the pattern's output was written into the files.
			Reopen(false);
			Assert.NotNull(Find("Geometry.Stock.Attach"));
			Assert.Equal("Interface", Find("Geometry.IObserver").getUniqueName().getMetaclass());
			Assert.NotNull(Find("Geometry.Square.circle"));
		}

		[Fact]
		public void A_namespace_made_in_the_model_holds_the_class_pasted_into_it_in_the_next_run()
		{
			Assert.StartsWith("$create_package: done", HostSession.Run("$create_package", Name));
			// Rebuilt from sources alone, Package1 must still come back as a Package.
			Reopen(false);
			Assert.Equal("Package", Find("Package1").getUniqueName().getMetaclass());
			HostSession.Run("$cut", Name + ".Geometry.Square");
			Assert.Equal("$paste: done", HostSession.Run("$paste", Name + ".Package1"));
			foreach (bool keepModel in new bool[] { true, false })
			{
				Reopen(keepModel);
				Assert.Equal("Class", Find("Package1.Square").getUniqueName().getMetaclass());
				Assert.Null(Find("Geometry.Square"));
			}
		}

		[Fact]
		public void An_inheritance_drawn_between_classes_is_written_into_the_sources_where_csharp_allows_it()
		{
			Entity package = Find("Geometry");
			ReferenceCollection diagram = package.createChildReferenceCollection("Class Diagram", null);
			foreach (string name in new string[] { "Shape", "Circle", "Square", "IDrawable" })
				diagram.addReference(Find("Geometry." + name), null);
			// The first argument is the derived type: Shape over Circle would make Shape derive
			// from its own subclass, and IDrawable over Square would have an interface inherit a
			// class, so both are refused. Square over Shape is allowed and writes Square : Shape.
			Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", Name + ".Geometry.Shape", Name + ".Geometry.Circle"));
			Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", Name + ".Geometry.IDrawable", Name + ".Geometry.Square"));
			Assert.Equal("$create_generalization_link: done", HostSession.Run("$create_generalization_link", Name + ".Geometry.Square", Name + ".Geometry.Shape"));
			Assert.Contains("public class Square : Shape", Source("Shapes/Shapes.cs"));
			foreach (bool keepModel in new bool[] { true, false })
			{
				Reopen(keepModel);
				Assert.Equal(1, Children("Geometry.Square", "Generalization Link"));
			}
		}

		[Fact]
		public void A_rename_a_type_or_a_delete_in_the_model_reaches_the_sources()
		{
			Entity radius = Find("Geometry.Circle").createChildEntity("Attribute", null);
			radius.setPropertyValue("$name", "radius");
			radius.setPropertyValue("TypeName", "double");
			radius.setPropertyValue("Visibility", "private");
			// Renaming through $name renames the class in Shapes.cs to Ring.
			Find("Geometry.Circle").setPropertyValue("$name", "Ring");
			Find("Geometry.Square").delete();
			// Shape's only link child is its implementation of IDrawable, so deleting it leaves
			// "public class Shape { }"; Ring keeps ": Shape".
			foreach (Element child in Find("Geometry.Shape").getChildEntities())
				if (child is Link)
					child.delete();
			Assert.Contains("public class Ring : Shape { private double radius;", Source("Shapes/Shapes.cs"));
			Assert.Contains("public class Shape { }", Source("Shapes/Shapes.cs"));
			foreach (bool keepModel in new bool[] { true, false })
			{
				Reopen(keepModel);
				Assert.Equal("double", Find("Geometry.Ring.radius").getPropertyValue("TypeName"));
				Assert.Null(Find("Geometry.Circle"));
				Assert.Null(Find("Geometry.Square"));
				Assert.Equal(0, Children("Geometry.Shape", "Implementation Link"));
			}
		}

		[Fact]
		public void An_undoable_action_runs_in_an_undo_context_of_the_ide()
		{
			// Target unwraps the IDE's undo context behind the automation proxy to a
			// DteUndoContext, whose Name, Closed and IsOpen the asserts read.
			Elrevia.Stubs.DTE.DteUndoContext undo = (Elrevia.Stubs.DTE.DteUndoContext)Elrevia.Stubs.DTE.AutomationProxy.Target(HostSession.Dte.View.UndoContext);
			int closed = undo.Closed;
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$create_class"), new ActionContext(ActionUseArea.MainMenu, m_project)));
			Assert.Equal("$create_class", undo.Name);
			// One action opens and closes exactly one context, named after the action's ID, and
			// leaves none open.
			Assert.Equal(closed + 1, undo.Closed);
			Assert.False(undo.IsOpen);
		}

		[Fact]
		public void Undo_takes_back_the_source_edits_of_the_command()
		{
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$create_class"), new ActionContext(ActionUseArea.MainMenu, m_project)));
			Assert.True(File.Exists(Path.Combine(m_folder, "Class1.cs")));
			// Undoing the context deletes Class1.cs again. Reopen(false) then proves that the
			// model, rebuilt from the sources, has no Class1 either.
			Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram(null).Undo();
			Assert.False(File.Exists(Path.Combine(m_folder, "Class1.cs")));
			Reopen(false);
			Assert.Null(Find("Class1"));
		}

		[Fact]
		public void Documentation_shows_doc_comments_leaves_private_members_out_and_keeps_namespaces_apart()
		{
			// Two namespaces each declare a Helper. Only the Alpha one has a documented Help
			// method and a private Secret method.
			File.WriteAllText(Path.Combine(m_folder, "Util.cs"),
				"namespace Alpha.Util\n{\n    /// <summary>Alpha's helper.</summary>\n    public class Helper\n    {\n        /// <summary>Helps out.</summary>\n        public void Help() { }\n        private void Secret() { }\n    }\n}\n" +
				"namespace Beta.Util\n{\n    /// <summary>Beta's helper.</summary>\n    public class Helper { }\n}\n");
			HostSession.CloseProject();
			// The project is reopened so that Util.cs, written after the first open, is read.
			Open();
			Assert.Equal("Helps out.", ModelAccess.getInstance().FindByName(Name + ".Alpha.Util.Helper.Help").getPropertyValue("$documentation"));
			// Secret is in the model as private, so leaving it out of the HTML is done by the
			// documentation step, not by the reader.
			Assert.Equal("private", ModelAccess.getInstance().FindByName(Name + ".Alpha.Util.Helper.Secret").getPropertyValue("Visibility"));
			string output = Path.Combine(m_folder, "out");
			// The XSL and CSS come from the config folder beside the test assembly.
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(m_project);
			GenDocOptioner.SetOutputFolder(output);
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			// No navigation frames are made and no viewer is launched, so the command only writes
			// files.
			optioner.Navigation = false;
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();

			// Output paths follow the namespace segments, so the two Helper pages land in
			// Alpha/Util and Beta/Util without colliding.
			string alpha = File.ReadAllText(Path.Combine(output, "Alpha", "Util", "Helper.html"));
			Assert.Contains("Alpha's helper.", alpha);
			Assert.Contains("Help", alpha);
			Assert.DoesNotContain("Secret", alpha);
			Assert.Contains("Beta's helper.", File.ReadAllText(Path.Combine(output, "Beta", "Util", "Helper.html")));
			Assert.True(File.Exists(Path.Combine(output, "Alpha", "Util", "package-summary.html")));
		}
	}
}
