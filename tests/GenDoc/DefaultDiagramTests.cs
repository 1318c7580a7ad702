/*
 * Opens a project built from one source file, with interface IPriced, class Item implementing it
 * and class Order, and drives the jobs that read each package's default diagram. One test checks
 * that the default diagram survives a reopen exactly once and disappears with its namespace.
 * Others check XMI export in each format, and a pattern made through the pattern wizard with its
 * participants hidden and shown. The last generates documentation with an image map and navigation
 * tree. The constructor starts the host session before opening the project. Named finds an entity
 * by a dotted path below the project. Dispose closes the project, restores the working directory
 * and deletes the folder.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.GenDoc
{
	/// <summary>
	/// The jobs of XMIExchange, DesignPatterns and GenDoc that read each package's default diagram, run behind the licence
	/// check on a project the start opens: an interface in namespace Shop, a class implementing it and
	/// a class shown on no diagram.
	/// </summary>
	[Collection("Start")]
	public class DefaultDiagramTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "defdiag-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;

		public DefaultDiagramTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public interface IPriced\n    {\n        double Price();\n    }\n\n"
				+ "    public class Item : IPriced\n    {\n        public double Price() { return 1; }\n    }\n\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		private Entity Named(string path)
		{
			// The full name is the project's name followed by the dotted path, for example
			// "<project>.Shop.Order"; the first test expects null once the package is gone.
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		[Fact]
		public void Default_diagram_comes_back_once_from_the_model_file_and_goes_with_its_namespace()
		{
			// A reference to Order is added to its default diagram, then the project is reopened
			// from the same folder. Shop must then hold exactly one child diagram, with the same
			// ID, still holding the reference.
			ReferenceCollection diagram = (ReferenceCollection)Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.FindDiagramForEntity(Named("Shop.Order"));
			diagram.addReference(Named("Shop.Order"), null);
			HostSession.OpenProject(m_folder);
			ReferenceCollectionEnumeration diagrams = Named("Shop").childReferenceCollections();
			ReferenceCollection read = diagrams.next();
			Assert.False(diagrams.hasMoreElements());
			Assert.Equal(diagram.getUniqueName().getID(), read.getUniqueName().getID());
			Assert.NotNull(read.FindReferenceForOrigin(Named("Shop.Order")));

			// Rewriting Shop.cs without the namespace and reopening must remove package Shop, and
			// with it the diagram.
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "public class Order\n{\n}\n");
			HostSession.OpenProject(m_folder);
			Assert.Null(Named("Shop"));
		}

		[Fact]
		public void Xmi_export_of_an_interface_with_no_class_diagram_is_well_formed_in_every_format()
		{
			// Each export variant writes its own file under "out", which must load as XML and hold
			// an element named IPriced, though the project has no class diagram.
			for (int variant = 0; variant < XMIExportDialog.VARIANTS.Length; variant++)
			{
				XMIExportProperties data = new XMIExportProperties();
				data.setProject(m_project);
				data.setFileName(Path.Combine(m_folder, "out", "model" + variant + ".xml"));
				XMIExportDialog.export(data, variant, false);
				XmlDocument xmi = new XmlDocument();
				xmi.Load(data.getFileName());
				Assert.NotNull(xmi.SelectSingleNode("//*[@name='IPriced']"));
			}
		}

		[Fact]
		public void Pattern_made_from_a_class_diagram_lies_on_it_and_hides_and_shows_its_participants()
		{
			// The pattern is made on a new class diagram of Shop showing Item. Subject turns the
			// diagram's ID into the element and the shown reference collection that the action
			// context needs.
			ReferenceCollection diagram = Named("Shop").createChildReferenceCollection("Class Diagram", null);
			diagram.addReference(Named("Shop.Item"), null);
			ReferenceCollection shown;
			Element subject = HostSession.Subject(diagram.getUniqueName().getID().ToString(), out shown);
			IActionContext context = HostSession.Context(ActionsAccess.ActionRegistry.GetAction("$create_by_pattern"), subject, shown, null);
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				// The wizard's tree and property panel are reached by reflection on its private
				// fields trvPatterns and pnlPatternProperties, so renaming them breaks this test.
				System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", field).GetValue(wizard);
				// Flatten walks the tree depth first, so Observer is found at any depth; First
				// throws if no node has that text.
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(Flatten).First(n => n.Text == "Observer");
				object grid = ((PropertyGrid)((Control)wizard.GetType().GetField("pnlPatternProperties", field).GetValue(wizard)).Controls[0]).SelectedObject;
				// The Subject property is set on the object shown in the panel's property grid,
				// and closing the wizard with OK then creates the pattern.
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, "Stock");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}

			// The pattern entity is named below the diagram, as "Shop.<diagram name>.Observer",
			// and must be placed on that diagram.
			Entity pattern = Named("Shop." + diagram.getName() + ".Observer");
			Assert.NotNull(diagram.FindReferenceForOrigin(pattern));
			string id = pattern.getUniqueName().getID().ToString();
			Assert.Equal("$hide_participants: done", HostSession.Run("$hide_participants", id));
			Assert.Equal("$show_participants: done", HostSession.Run("$show_participants", id));
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNode node)
		{
			return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
		}

		[Fact]
		public void Documentation_links_a_diagram_map_and_the_tree_to_written_pages_and_lists_classes_shown_nowhere()
		{
			// The diagram is opened before the canvas actions run on it.
			ReferenceCollection diagram = Named("Shop").createChildReferenceCollection("Use Case Diagram", null);
			Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			for (int i = 0; i < 2; i++)
			{
				ActionContext create = new ActionContext(ActionUseArea.CANVAS, diagram) { Diagram = diagram };
				// The two elements go in 80 by 60 rectangles, the actor at (20, 20) and the use
				// case at (220, 20), so they do not overlap.
				create.SetParameter("$bounds", new System.Drawing.Rectangle(20 + 200 * i, 20, 80, 60));
				Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction(i == 0 ? "$create_actor" : "$create_usecase"), create));
			}
			string output = Path.Combine(m_folder, "doc");
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(m_project);
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = GenDocOptioner.SCOPE_ALL;
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			optioner.GenerateImages = true;
			optioner.Navigation = true;
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();

			string map = Path.Combine(output, "Shop", "doc-files", diagram.getName() + ".html");
			// Links are captured up to a quote or "#", so fragments are dropped; one link is
			// expected for each created element, and each must resolve beside the map.
			string[] hrefs = Regex.Matches(File.ReadAllText(map), "HREF = \"([^\"#]*)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(2, hrefs.Length);
			foreach (string href in hrefs)
				Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(map), href)), href);
			string tree = File.ReadAllText(Path.Combine(output, "model-tree", "model.tree"));
			// Each tree entry aimed at classFrame must name a written page, taken before any "#".
			foreach (Match page in Regex.Matches(tree, "REF = ([^#;,>]*)[^;,]*->classFrame"))
				Assert.True(File.Exists(Path.Combine(output, page.Groups[1].Value)), page.Value);
			// Actor1 and UseCase1 appear once each, as does a package diagram node referring into
			// Shop/.
			foreach (string node in new string[] { "Actor1,", "UseCase1,", "PackageDiagram1, REF = Shop/" })
				Assert.Single(Regex.Matches(tree, "NAME = " + node));
			// Order is on no diagram in this test, and it is expected under two NAME entries in
			// the tree.
			Assert.Equal(2, Regex.Matches(tree, "NAME = Order,").Count);
		}
	}
}
