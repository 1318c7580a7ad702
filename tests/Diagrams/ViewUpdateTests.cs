/*
 * Checks how the open diagrams of a C# project follow edits made through the started host. The
 * cases are the inspector's Instantiates editor, a generated sequence diagram switched to
 * collaboration and back, the first drawing of a default diagram, lookup by diagram path, a member
 * on a class diagram, and a failing Observer pattern. The constructor writes three sources and
 * opens the folder: Wild classes and an interface, Net classes where Hub.Run calls the others, and
 * Barn. Refused fetches an action's context while asserting that the start leaves the action
 * disabled, and tests then apply or pass that context directly. Shown lists a diagram's drawn
 * elements of one metaclass, left to right.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// How the open diagrams of a user's C# project follow what is done from the start, the licence
	/// guarded jobs behind the check: the inspector's Instantiates, a view switched and back, a
	/// package's default diagram filled, a node named by its diagram's path, and a pattern's
	/// participant named as another type of its namespace.
	/// </summary>
	[Collection("Start")]
	public class ViewUpdateTests : IDisposable
	{
		/// <summary>
		/// Binding flags for reaching fields and properties of forms and shapes by reflection,
		/// public or not.
		/// </summary>
		private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "views-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public ViewUpdateTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Wild\n{\n    public class Animal\n    {\n    }\n\n    public class Lion : Animal\n    {\n    }\n\n"
				+ "    public class Zebra : Animal\n    {\n    }\n\n    public interface IFeed\n    {\n        void Feed();\n    }\n\n    public class Keeper : IFeed\n    {\n        public void Feed() { }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Hub.cs"), "namespace Net\n{\n    public class Alpha { public void Go() { } public void Ping(Gamma g) { g.Go(); } }\n"
				+ "    public class Beta { public void Go() { } }\n    public class Gamma { public void Go() { } }\n    public class Delta { public void Go() { } }\n"
				+ "    public class Hub\n    {\n        private Alpha a = new Alpha();\n        private Beta b = new Beta();\n        private Gamma c = new Gamma();\n        private Delta d = new Delta();\n"
				+ "        public void Run()\n        {\n            d.Go();\n            a.Go();\n            c.Go();\n            b.Go();\n            a.Ping(c);\n        }\n    }\n}\n\n"
				+ "namespace Net.Core\n{\n    public class Builder\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Barn.cs"), "namespace Barn\n{\n    public class Dog\n    {\n    }\n\n    public interface IAnimal\n    {\n    }\n\n    public class Cow\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private Entity Find(string path)
		{
			// Qualifies a dotted path with the project's name and casts the result to Entity.
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		/// <summary>The action's context on the element as the start gives it, which the licence leaves disabled.</summary>
		private static ActionContext Refused(string actionId, string element)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(element, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			// Asserts the host reports the action disabled, then returns the context anyway so the
			// test can apply the action directly.
			Assert.Equal("disabled", HostSession.State(action, context));
			return context;
		}

		/// <summary>The diagram's elements of the kind, left to right.</summary>
		private static IDiagramElement[] Shown(string diagram, string metaclass)
		{
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			IDiagramService service = DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService;
			// Skips deleted references and keeps those whose metaclass matches exactly; sorting by
			// X gives left-to-right order, so lists can be compared by position.
			return d.AllReferences.Cast<Reference>().Where(r => !r.isDeleted() && r.getUniqueName().getMetaclass() == metaclass)
				.Select(r => service.getDiagramElement(r.getUniqueName().getID())).OrderBy(e => e.Shape.DisplayBox.X).ToArray();
		}

		[Fact]
		public void Instantiates_picked_in_the_inspector_redraws_the_open_diagram()
		{
			ActionContext context = Refused("$create_sequence_diagram", m_project.getName() + ".Net");
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			Assert.True(ActionsAccess.ActionRegistry.GetAction("$create_sequence_diagram").Apply(context));
			// The new diagram is taken as Net's last reference collection child.
			string d = ModelAccess.QualifiedName(Find("Net").getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection));
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			ReferenceCollection diagram;
			Element selected = HostSession.Subject(d + ".Object2", out diagram);
			// The inspector's Instantiates row for the second object's reference.
			InspectorProperty instantiates = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess.PropertyManager.GetProperties(selected).Cast<InspectorProperty>().Single(p => p.PropertyName == "Instantiates");
			// Opens the external editor and answers its dialog by selecting the Builder node and
			// pressing the form's accept button; the editor's return value is then set back on the
			// property.
			string chosen = SdrTests.Answering(() => ((IExternalPropertyEditor)instantiates.Editor).EditValue(instantiates.Value), form =>
			{
				TreeView tree = SdrTests.Find<TreeView>(form);
				// Declared null first so the lambda can call itself; it returns the first node,
				// searching depth first, whose text is "Net.Core.Builder", or null.
				Func<TreeNodeCollection, TreeNode> find = null;
				find = nodes => nodes.Cast<TreeNode>().Select(n => n.Text == "Net.Core.Builder" ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
				tree.SelectedNode = find(tree.Nodes);
				return (Button)form.AcceptButton;
			});
			instantiates.Value = chosen;

			// The choice must reach both the entity behind the reference and the label drawn on
			// the still-open diagram, which reads as "name:type".
			Assert.Equal("Net.Core.Builder", ((Reference)selected).getEntity().getPropertyValue("Instantiates"));
			IShape shape = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService.getDiagramElement(selected.getUniqueName().getID()).Shape;
			object label = shape.GetType().GetProperty("NameLabelShape", Field).GetValue(shape, null);
			Assert.Equal("Object2:Net.Core.Builder", ((ITextShape)label).Text);
		}

		[Fact]
		public void Generated_diagram_switched_to_collaboration_and_back_is_drawn_as_it_was()
		{
			IActionContext context = Refused("Sdr.GenerateSequenceDiagram", m_project.getName() + ".Net.Hub.Run");
			// Accepts the generator's dialog unchanged; the diagram it makes is then found by the
			// name "Hub.Run".
			Assert.True(SdrTests.Answering(() => ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram").Apply(context), form => (Button)form.AcceptButton));
			HostSession.Png("Hub.Run", Path.Combine(m_folder, "before.png"));
			// Object names left to right before the switch, to compare with after switching back.
			string[] before = Shown("Hub.Run", "Object").Select(e => e.ElementReference.getEntity().getName()).ToArray();

			Assert.Equal("$diagram.interaction.show_as_collaboration: done", HostSession.Run("$diagram.interaction.show_as_collaboration", "Hub.Run"));
			// The collaboration view must draw collaboration links, and the sequence view none.
			Assert.NotEmpty(Shown("Hub.Run", "Collaboration Link"));
			Assert.Equal("$diagram.interaction.show_as_sequence: done", HostSession.Run("$diagram.interaction.show_as_sequence", "Hub.Run"));
			HostSession.Png("Hub.Run", Path.Combine(m_folder, "after.png"));

			Assert.Empty(Shown("Hub.Run", "Collaboration Link"));
			// The objects must come back in the same left-to-right order.
			Assert.Equal(before, Shown("Hub.Run", "Object").Select(e => e.ElementReference.getEntity().getName()).ToArray());
		}

		[Fact]
		public void Default_diagram_first_drawn_runs_no_link_through_a_box_between_its_ends()
		{
			string d = m_project.getName() + ".Wild.PackageDiagram1";
			HostSession.Png(d, Path.Combine(m_folder, "wild.png"));

			IShape[] nodes = Shown(d, "Class").Concat(Shown(d, "Interface")).Select(e => e.Shape).ToArray();
			ILinkShape[] links = Shown(d, "Generalization Link").Concat(Shown(d, "Implementation Link")).Select(e => e.Shape).Cast<ILinkShape>().ToArray();
			// Lion and Zebra extend Animal and Keeper implements IFeed, which gives three links.
			Assert.Equal(3, links.Length);
			foreach (ILinkShape link in links)
				for (int i = 1; i < link.pointCount(); i++)
					for (int step = 0; step <= 20; step++)
					{
						// Samples 21 points along each segment, from a at step 0 to b at step 20;
						// e.g. a=(0,0), b=(100,40) and step 5 give (25,10).
						Point a = link.getPointAt(i - 1), b = link.getPointAt(i), at = new Point(a.X + (b.X - a.X) * step / 20, a.Y + (b.Y - a.Y) * step / 20);
						// Boxes shrink by one pixel on each side, so a point may touch any box's
						// edge; points inside the link's own end boxes are allowed.
						IShape crossed = nodes.FirstOrDefault(n => n != link.SourceShape && n != link.DestinationShape && Rectangle.Inflate(n.DisplayBox, -1, -1).Contains(at));
						Assert.True(crossed == null, link + " runs through " + crossed);
					}
		}

		[Fact]
		public void Node_is_named_by_the_path_of_its_namespace_diagram_and_its_name()
		{
			// A class diagram named Links under Barn, holding Dog.
			ReferenceCollection links = Find("Barn").createChildReferenceCollection("Class Diagram", null);
			links.setPropertyValue("$name", "Links");
			links.addReference(Find("Barn.Dog"), null);

			ReferenceCollection diagram;
			// The path runs project, namespace, diagram name, element, and must resolve to the
			// Links diagram and a reference to Barn.Dog.
			Element dog = HostSession.Subject(m_project.getName() + ".Barn.Links.Dog", out diagram);
			Assert.Same(links, diagram);
			Assert.Same(Find("Barn.Dog"), ((Reference)dog).getEntity());
		}

		[Fact]
		public void Member_put_on_a_class_diagram_that_draws_none_leaves_no_node_without_a_shape()
		{
			ReferenceCollection diagram = Find("Wild").createChildReferenceCollection("Class Diagram", null);
			// Keeper.Feed is an operation, put on the diagram by reference.
			Reference feed = diagram.addReference(Find("Wild.Keeper.Feed"), null);

			IDiagramService service = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService;
			// The diagram holds the reference but draws no element for it.
			Assert.Null(service.getDiagramElement(feed.getUniqueName().getID()));
		}

		[Fact]
		public void Observer_with_participants_named_as_types_of_another_kind_makes_none_and_says_so()
		{
			ReferenceCollection board = Find("Barn").createChildReferenceCollection("Class Diagram", null);
			board.setPropertyValue("$name", "Board");
			string source = File.ReadAllText(Path.Combine(m_folder, "Barn.cs"));
			// The wizard is built on the refused $create_by_pattern context for the Board diagram,
			// listing class patterns.
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(Refused("$create_by_pattern", m_project.getName() + ".Barn.Board"), Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", Field).GetValue(wizard);
				// Searches the top-level nodes and their direct children for Observer.
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == "Observer");
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", Field).GetValue(wizard)).Controls[0]).SelectedObject;
				// Names the participants after existing types, Subject as the interface IAnimal
				// and Observer as the class Cow.
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, "IAnimal");
				TypeDescriptor.GetProperties(grid)["Observer"].SetValue(grid, "Cow");
				// Closing with OK must leave the wizard open, showing the error text.
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				Assert.True(wizard.Visible);
				Assert.Contains("Could not create the", ((RichTextBox)wizard.GetType().GetField("rtbxErrors", Field).GetValue(wizard)).Text);
			}

			// Barn must keep exactly its three types in their order, its source file must be
			// unchanged, and Board must stay empty.
			Assert.Equal(new[] { "Class:Dog", "Interface:IAnimal", "Class:Cow" }, Find("Barn").getChildEntities().Cast<Element>()
				.Where(e => !(e is ReferenceCollection)).Select(e => e.getUniqueName().getMetaclass() + ":" + e.getName()).ToArray());
			Assert.Equal(source, File.ReadAllText(Path.Combine(m_folder, "Barn.cs")));
			Assert.Empty(board.getChildEntities());
		}
	}
}
