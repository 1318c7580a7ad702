/*
 * Generates documentation for a small model built in the constructor and checks the written files.
 * The model holds packages shapes and other, class Shape with a documented public operation Area,
 * class Other, and a class diagram of shapes showing Shape. Generate runs the same command the
 * menu action runs, with a chosen root entity and scope, into out/doc under the test's folder.
 * AssertLinksResolve then checks that every relative link and image on every page leads to a
 * written file. Some tests add entities, or write a source file and reopen the folder, before
 * generating. Dispose closes the project, restores the working directory and deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.GenDoc
{
	/// <summary>
	/// Documentation of a model made for the purpose, generated from behind the licence check (the
	/// command the menu action runs once the dialog is closed).
	/// </summary>
	[Collection("Start")]
	public class GenDocTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "gendoc-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();
		/// <summary>
		/// Kept for tests that document only the package, the class or the diagram, or that add to
		/// the diagram.
		/// </summary>
		private readonly Entity m_project, m_shapes, m_shape, m_diagram;

		public GenDocTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
			ModelAccess model = ModelAccess.getInstance();
			m_shapes = model.CreateEntity(m_project, "Package", "shapes");
			Entity other = model.CreateEntity(m_project, "Package", "other");
			Entity shape = m_shape = model.CreateEntity(m_shapes, "Class", "Shape");
			Entity area = model.CreateEntity(shape, "Operation", "Area");
			area.setPropertyValue("Visibility", "public");
			area.setPropertyValue("$documentation", "Computes the area.");
			model.CreateEntity(other, "Class", "Other");
			ReferenceCollection diagram = m_shapes.createChildReferenceCollection("Class Diagram", null);
			// The diagram's file name is set to "Shapes", so its page is written as
			// shapes/Shapes.html.
			diagram.setPropertyValue("$file", "Shapes");
			diagram.addReference(shape, null);
			m_diagram = diagram;
			// Each entity created here gets a $registrationClass of "rc:" and its metaclass; the
			// class made in the Con test is given "rc:Class" by hand in the same way.
			foreach (Entity e in new Entity[] { m_project, m_shapes, other, shape, area, diagram })
				e.setPropertyValue("$registrationClass", "rc:" + e.getUniqueName().getMetaclass());
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Output always goes to out/doc and images are always generated; scope picks what is
		/// documented, from the root given.
		/// </summary>
		private string Generate(Entity root, int scope, bool navigation = false)
		{
			string output = Path.Combine(m_folder, "out", "doc");
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(root);
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = scope;
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			optioner.GenerateImages = true;
			optioner.Navigation = navigation;
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();
			return output;
		}

		/// <summary>Every relative link and image of every page leads to a file that was written.</summary>
		private static void AssertLinksResolve(string output)
		{
			// The value is captured up to a quote or "#" and needs at least one character, so
			// links that are only a fragment are skipped; the rest are resolved against the page's
			// own folder.
			foreach (string page in Directory.GetFiles(output, "*.html", SearchOption.AllDirectories))
				foreach (Match m in Regex.Matches(File.ReadAllText(page), "(?:href|src)\\s*=\\s*\"([^\"#]+)", RegexOptions.IgnoreCase))
					Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(page), m.Groups[1].Value)), page + " links to missing " + m.Groups[1].Value);
		}

		[Fact]
		public void Documentation_of_the_project_is_linked_pages_with_diagram_images()
		{
			// The menu action reports itself disabled here, so the tests generate through the
			// command directly.
			Assert.Equal("$generate_documentation: disabled", HostSession.Run("$generate_documentation", m_project.getName()));

			string output = Generate(m_project, GenDocOptioner.SCOPE_ALL);

			foreach (string page in new string[] { "index.html", "overview-summary.html", "shapes/package-summary.html", "shapes/Shape.html",
				"shapes/Shapes.html", "other/package-summary.html", "other/Other.html", "shapes/doc-files/ClassDiagram1.gif", "shapes/doc-files/ClassDiagram1.html" })
				Assert.True(File.Exists(Path.Combine(output, page)), page);
			Assert.Contains("<a name=\"Area()\"", File.ReadAllText(Path.Combine(output, "shapes/Shape.html")));
			Assert.Contains("href=\"../shapes/Shape.html\"", File.ReadAllText(Path.Combine(output, "shapes/Shapes.html")));
			// The image tag is matched exactly, spacing and upper case included.
			Assert.Contains("<IMG SRC = \"ClassDiagram1.gif\" USEMAP = \"#Beauty\">", File.ReadAllText(Path.Combine(output, "shapes/doc-files/ClassDiagram1.html")));
			AssertLinksResolve(output);
		}

		[Fact]
		public void A_member_shows_its_doc_comment_on_its_class_page()
		{
			string output = Generate(m_shapes, GenDocOptioner.SCOPE_CURRENT);

			// The pattern allows any whitespace and either form of the br tag between the name and
			// its comment.
			Assert.Matches("<b>Area</b>\\s*<br\\s*/>Computes the area.", File.ReadAllText(Path.Combine(output, "shapes/Shape.html")));
		}

		[Fact]
		public void A_field_a_const_and_a_field_like_event_show_the_doc_comment_before_their_declaration()
		{
			// First and Second share one declaration and one doc comment, and each must show it;
			// the const and the event have their own.
			File.WriteAllText(Path.Combine(m_folder, "Figure.cs"), "namespace Geometry { public class Figure {\n/// <summary>Coordinates.</summary>\npublic int First, Second;\n"
				+ "/// <summary>No sides.</summary>\npublic const int Sides = 0;\n/// <summary>On change.</summary>\npublic event System.EventHandler Changed;\n} }");

			string page = File.ReadAllText(Path.Combine(Generate(HostSession.OpenProject(m_folder), GenDocOptioner.SCOPE_ALL), "Geometry/Figure.html"));

			foreach (string member in new string[] { "First</b>\\s*<br\\s*/>Coordinates.", "Second</b>\\s*<br\\s*/>Coordinates.", "Sides</b>\\s*<br\\s*/>No sides.", "Changed</b>\\s*<br\\s*/>On change." })
				Assert.Matches(member, page);
		}

		[Fact]
		public void A_diagram_page_holds_an_anchor_for_each_element_it_shows()
		{
			ReferenceCollection diagram = m_shapes.createChildReferenceCollection("Use Case Diagram", null);
			Entity actor = diagram.createChildEntity("Actor", null);
			diagram.addReference(actor, null);

			string output = Generate(diagram, GenDocOptioner.SCOPE_DIAGRAM);

			// A diagram documented on its own is written as a page ending in ".txv.html", with an
			// anchor keyed by each shown element's ID.
			Assert.Contains("<a name=\"RefID=" + actor.getUniqueName().getID() + "\"", File.ReadAllText(Path.Combine(output, "shapes/UseCaseDiagram1.txv.html")));
		}

		[Fact]
		public void Navigation_tree_and_its_images_go_into_the_output_folder_and_its_pages_are_written()
		{
			Entity circle = ModelAccess.getInstance().CreateEntity(m_shapes, "Class", "Circle");
			((ReferenceCollection)m_diagram).addReference(circle, null);
			((ReferenceCollection)m_diagram).addReference(ModelAccess.getInstance().CreateLink("Generalization Link", circle, m_shape), null);

			string output = Generate(m_project, GenDocOptioner.SCOPE_ALL, true);

			foreach (string file in new string[] { "navigation.jar", "model-tree/model.tree", "model-tree/true.gif", "model-tree/false.gif" })
				Assert.True(File.Exists(Path.Combine(output, file)), file);
			// The output folder must be the only entry in "out", so the navigation files and
			// images land inside it and not beside it.
			Assert.Equal(new string[] { output }, Directory.GetFileSystemEntries(Path.GetDirectoryName(output)));
			// Each REF in the tree, with any fragment dropped, must name a file that was written.
			foreach (Match m in Regex.Matches(File.ReadAllText(Path.Combine(output, "model-tree/model.tree")), "REF = ([^#]*?)(#[^-]*)?->"))
				Assert.True(File.Exists(Path.Combine(output, m.Groups[1].Value)), "model.tree names missing " + m.Value);
			AssertLinksResolve(output);
		}

		[Fact]
		public void A_class_in_no_package_named_like_a_device_has_a_page_that_a_diagram_of_a_package_links_to()
		{
			// Con is created directly under the project, outside any package; its page is written
			// as _Con.html at the output root, and the map two folders down links to it through
			// "../../".
			Entity con = ModelAccess.getInstance().CreateEntity(m_project, "Class", "Con");
			con.setPropertyValue("$registrationClass", "rc:Class");
			((ReferenceCollection)m_diagram).addReference(con, null);

			string output = Generate(m_project, GenDocOptioner.SCOPE_ALL);

			Assert.True(File.Exists(Path.Combine(output, "_Con.html")));
			Assert.Contains("HREF = \"../../_Con.html\"", File.ReadAllText(Path.Combine(output, "shapes/doc-files/ClassDiagram1.html")));
			AssertLinksResolve(output);
		}

		[Fact]
		public void The_image_map_of_a_diagram_in_a_subpackage_names_the_picture_saved_beside_it()
		{
			File.WriteAllText(Path.Combine(m_folder, "Square.cs"), "namespace Geometry.Flat { public class Square { } }");

			string output = Generate(HostSession.OpenProject(m_folder), GenDocOptioner.SCOPE_ALL);

			string map = Path.Combine(output, "Geometry/Flat/doc-files/PackageDiagram1.html");
			// For a diagram in package Geometry.Flat, the map names its picture by a path from the
			// output root, and the picture must exist at that path.
			Assert.Contains("var imageFileName = \"Geometry/Flat/doc-files/PackageDiagram1.gif\";", File.ReadAllText(map));
			Assert.True(File.Exists(Path.Combine(output, "Geometry/Flat/doc-files/PackageDiagram1.gif")));
		}

		[Fact]
		public void Documentation_of_a_package_leaves_the_other_packages_out()
		{
			string output = Generate(m_shapes, GenDocOptioner.SCOPE_CURRENT);

			Assert.True(File.Exists(Path.Combine(output, "shapes/Shape.html")));
			Assert.False(File.Exists(Path.Combine(output, "other/package-summary.html")));
			// With package scope, the frame listing packages must not mention other at all.
			Assert.DoesNotContain("other", File.ReadAllText(Path.Combine(output, "overview-frame.html")));
			AssertLinksResolve(output);
		}

		[Fact]
		public void Documentation_of_a_diagram_is_its_page_and_an_image_that_shows_its_classes()
		{
			string output = Generate(m_diagram, GenDocOptioner.SCOPE_DIAGRAM);

			foreach (string page in new string[] { "index.html", "shapes/Shapes.html", "shapes/doc-files/ClassDiagram1.gif", "shapes/doc-files/ClassDiagram1.html" })
				Assert.True(File.Exists(Path.Combine(output, page)), page);
			Assert.False(File.Exists(Path.Combine(output, "other/package-summary.html")));
			AssertLinksResolve(output);

			// The image draws the class where the image map's area for the class's page lies.
			string map = File.ReadAllText(Path.Combine(output, "shapes/doc-files/ClassDiagram1.html"));
			// The area linking to Shape's page gives the rectangle x1,y1,x2,y2, and the pixels
			// from x1 up to but not including x2, and likewise for y, are scanned; for example,
			// 10,10,110,60 scans 100 by 50, or 5000 pixels.
			Match area = Regex.Match(map, "<AREA SHAPE = \"RECT\" COORDS=\"(\\d+),(\\d+),(\\d+),(\\d+)\" HREF = \"../../shapes/Shape.html\">");
			Assert.True(area.Success, map);
			// The map must close just before the end of the body.
			Assert.EndsWith("</MAP>", map.Substring(0, map.IndexOf("</BODY>")).TrimEnd());
			int inked = 0;
			using (Bitmap image = new Bitmap(Path.Combine(output, "shapes/doc-files/ClassDiagram1.gif")))
				for (int x = int.Parse(area.Groups[1].Value); x < int.Parse(area.Groups[3].Value); x++)
					for (int y = int.Parse(area.Groups[2].Value); y < int.Parse(area.Groups[4].Value); y++)
						inked += image.GetPixel(x, y).ToArgb() == Color.White.ToArgb() ? 0 : 1;
			// More than 20 non-white pixels inside the area show that the class is drawn where its
			// link lies.
			Assert.True(inked > 20, inked + " pixels drawn");
		}
	}
}
