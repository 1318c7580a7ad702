/*
 * Writes a project whose Shop.cs declares Order, Line nested in Order, and Rush deriving from
 * Order, then opens it through the host session. The tests check the package's default diagram in
 * XMI export and in generated documentation, a return message on a sequence diagram, the class
 * chooser with a nested class, and where nodes made in one container are placed. Created makes a
 * diagram through an action and returns its qualified name. Shown opens a diagram and returns the
 * diagram element of an element's reference on it. Dispose closes the project, restores the
 * working directory and deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// Diagrams of a user's C# project from the start, the licence guarded jobs behind the check:
	/// a default diagram read before it is opened, a return message, the open diagram after Choose
	/// Class and nodes made in one container. Namespace Shop holds Order, its nested Line and Rush : Order.
	/// </summary>
	[Collection("Start")]
	public class DefaultDiagramTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "diagrams-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();
		/// <summary>
		/// This field is not readonly because the XMI test reopens the project and stores the new
		/// entity.
		/// </summary>
		private Entity m_project;

		public DefaultDiagramTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n        public class Line\n        {\n        }\n    }\n\n"
				+ "    public class Rush : Order\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>A diagram its create action makes in the package, past the licence check of the action's CanApply.</summary>
		private string Created(string actionId, string package)
		{
			ReferenceCollection diagram;
			// Subject resolves the package by project name plus path and also fills diagram
			// through the out parameter. That diagram is passed on to Context together with the
			// subject.
			Element subject = HostSession.Subject(m_project.getName() + "." + package, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			// The action is given a new reference collection template from the model before it
			// runs.
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			// CanApply is expected to refuse here, yet Apply is called directly and must succeed.
			// The diagram is therefore made even though the check says no.
			Assert.False(action.CanApply(context));
			Assert.True(action.Apply(context));
			// The new diagram is taken as the last reference collection among the subject's
			// children, which relies on the newest one being listed last.
			return ModelAccess.QualifiedName(((Entity)subject).getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection));
		}

		private static IDiagramElement Shown(string diagram, Element element)
		{
			// The name must resolve to a ReferenceCollection. The reference found is the one whose
			// origin is the element, and its ID picks the diagram element from the opened view.
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			return DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin((Entity)element).getUniqueName().getID());
		}

		[Fact]
		public void Default_diagram_not_opened_shows_what_its_package_holds_to_the_first_export_and_documentation()
		{
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(m_project);
			data.setFileName(Path.Combine(m_folder, "model.xmi"));
			// The export runs before any diagram has been opened, so the default diagram's content
			// comes from a diagram never shown.
			XMIExportDialog.export(data, 1, false);
			XmlDocument xmi = new XmlDocument();
			xmi.Load(data.getFileName());
			XmlNamespaceManager ns = new XmlNamespaceManager(xmi.NameTable);
			ns.AddNamespace("UML", "href://org.omg/UML/1.3");
			// Shop's xmi.id is read first. The next query counts the diagram elements of diagrams
			// whose owner refers to that id, and exactly three are expected.
			string shop = xmi.SelectSingleNode("//UML:Package[@name='Shop']/@xmi.id", ns).Value;
			Assert.Equal(3, xmi.SelectNodes("//UML:Diagram[UML:Diagram.owner/*/@xmi.idref='" + shop + "']/UML:Diagram.element/UML:DiagramElement", ns).Count);

			// The project is closed and its model file deleted before reopening. Documentation is
			// then built from a model made again from the sources, not from the one saved after
			// export.
			HostSession.CloseProject();
			File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
			m_project = HostSession.OpenProject(m_folder);
			string output = Path.Combine(m_folder, "doc");
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(m_project);
			// SetOutputFolder is called on the class, not on the optioner instance.
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = GenDocOptioner.SCOPE_ALL;
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			// With images off and no viewer launched, the run only writes pages and the model
			// tree.
			optioner.GenerateImages = false;
			optioner.Navigation = true;
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();
			// Shop's default diagram is PackageDiagram1, so its page lies in a Shop subfolder of
			// the output.
			string page = File.ReadAllText(Path.Combine(output, "Shop", "PackageDiagram1.txv.html"));
			foreach (string shown in new[] { ">Order<", ">Rush<", "Generalization Link" })
				Assert.Contains(shown, page);
			// The model tree must hold PackageDiagram1 with a REF under Shop, followed later on
			// the same entry by a CHILDS field.
			Assert.Matches("NAME = PackageDiagram1, REF = Shop/[^;]*CHILDS = ", File.ReadAllText(Path.Combine(output, "model-tree", "model.tree")));
		}

		[Fact]
		public void Return_message_between_activations_is_made_numbered_and_drawn_dashed()
		{
			string d = Created("$create_sequence_diagram", "Shop");
			// Two calls make Object1 and Object2 on the new sequence diagram.
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			// The return message runs from Activation2 on Object2 back to Activation1 on Object1.
			// These names are the ones the asserts then look up.
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2"));
			Assert.Equal("$diagram.interaction.tbx.create_return_message_link: done",
				HostSession.Run("$diagram.interaction.tbx.create_return_message_link", d + ".Object2.Activation2", d + ".Object1.Activation1"));
			// Activation2 must hold exactly one link child, the return message.
			Link back = ((Entity)ModelAccess.getInstance().FindByName(d + ".Object2.Activation2")).getChildEntities().OfType<Link>().Single();
			Assert.Equal("Return Link", back.getUniqueName().getMetaclass());
			Assert.Equal("Activation1", back.Destination.getName());
			// The return message is expected to carry order number 1.
			Assert.Equal("1", back.getPropertyValue("OrderNumber"));
			// A Custom dash style on the link's line is what this test reads as drawn dashed.
			Assert.Equal(DashStyle.Custom, ((LinkShape)Shown(d, back).Shape).LinkStyle.LineStyle);
		}

		[Fact]
		public void Choose_class_lists_a_nested_class_under_its_class_and_the_open_diagram_shows_the_object_bound()
		{
			string d = Created("$create_sequence_diagram", "Shop");
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			string under = null;
			// The callback looks for Shop.Order one level below the tree's roots. It records the
			// texts of Order's child nodes, selects the first child and presses accept.
			string result = SdrTests.Answering(() => HostSession.Run("$diagram.interaction.choose_class", d + ".Object1"), form =>
			{
				TreeView tree = SdrTests.Find<TreeView>(form);
				TreeNode order = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Shop.Order");
				under = string.Join(",", order.Nodes.Cast<TreeNode>().Select(n => n.Text));
				tree.SelectedNode = order.Nodes[0];
				return (Button)form.AcceptButton;
			});
			// Line appears as the only node under Order, in its full nested form.
			Assert.Equal("Shop.Order.Line", under);
			Assert.Equal("$diagram.interaction.choose_class: done", result);
			IDiagramElement shown = Shown(d, ModelAccess.getInstance().FindByName(d + ".Object1"));
			// NameLabelShape is a non-public instance property, so it is read by reflection. Its
			// text must be the object's name, a colon and the chosen class.
			object label = shown.Shape.GetType().GetProperty("NameLabelShape", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shown.Shape, null);
			Assert.Equal("Object1:Shop.Order.Line", ((Elrevia.Together.OpenAPI3.Diagram.Shape.ITextShape)label).Text);
		}

		[Fact]
		public void Nodes_made_in_one_container_are_placed_apart()
		{
			string useCases = ModelAccess.QualifiedName(m_project.createChildReferenceCollection("Use Case Diagram", null));
			string states = ModelAccess.QualifiedName(m_project.createChildReferenceCollection("State Diagram", null));
			// Each diagram gets one container, which is named SystemBoundary1 and State1 in the
			// paths below.
			HostSession.Run("$create_system_boundary", useCases);
			HostSession.Run("$create_state", states);
			foreach (string container in new[] { useCases + ".SystemBoundary1", states + ".State1" })
			{
				string action = container.EndsWith("State1") ? "$create_state" : "$create_usecase";
				Entity made = null;
				Rectangle first = Rectangle.Empty;
				for (int i = 0; i < 2; i++)
				{
					Assert.StartsWith(action + ": done", HostSession.Run(action, container));
					// The container's last child is taken as the node just made.
					made = ((Entity)ModelAccess.getInstance().FindByName(container)).getChildEntities().Cast<Entity>().Last();
					// The diagram's name is the container's path cut at its last dot. For a path
					// ending in .SystemBoundary1, that cut leaves the use case diagram's name.
					Rectangle box = Shown(container.Substring(0, container.LastIndexOf('.')), made).Shape.DisplayBox;
					// The first node's box is kept. The second node's box must not overlap it.
					if (i == 0)
						first = box;
					else
						Assert.False(first.IntersectsWith(box), first + " " + box);
				}
			}
		}
	}
}
