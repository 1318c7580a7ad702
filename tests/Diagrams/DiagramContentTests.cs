/*
 * Writes Proj.csproj into a folder of a different name, with Zoo.cs declaring Lion, Tiger and
 * IAnimal in namespace Zoo, and opens it through the host session. The tests check which ends a
 * note link accepts and that nodes made in nodes keep a size after reopening. They also check the
 * class chooser, making a diagram on the Zoo package, and the layout and content of the default
 * diagrams. Find resolves a path under the project's name. Diagram makes a diagram straight on the
 * project, while Created makes one through an action.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// What diagrams hold, run from the start on a user's C# project whose project file is not named
	/// after its folder: note links, nodes made in nodes, the class chooser, a checked-out project
	/// file and what a package's default diagram shows.
	/// </summary>
	[Collection("Start")]
	public class DiagramContentTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// This field is not readonly because several tests reopen the project and store the entity
		/// it returns.
		/// </summary>
		private Entity m_project;

		public DiagramContentTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\n{\n    public class Lion\n    {\n    }\n\n    public class Tiger\n    {\n    }\n\n    public interface IAnimal\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private Element Find(string path)
		{
			// For example, Find("Zoo.Lion") looks up the project's name, a dot, then Zoo.Lion.
			return ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		private string Diagram(string kind)
		{
			// The diagram is made in the model directly, not through an action, and only its
			// qualified name is returned.
			return ModelAccess.QualifiedName(m_project.createChildReferenceCollection(kind, null));
		}

		/// <summary>The diagram an action past the licence check of its CanApply makes on the element.</summary>
		private Element Created(string actionId, string element)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(m_project.getName() + "." + element, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			// Only Apply is checked here, and it must succeed. The new diagram is the last
			// reference collection among the subject's children, returned as an element.
			Assert.True(action.Apply(context));
			return ((Entity)subject).getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection);
		}

		[Fact]
		public void Note_link_goes_only_where_its_source_lists_it()
		{
			string d = Diagram("Use Case Diagram");
			foreach (string node in new[] { "$create_actor", "$create_usecase", "$create_note" })
				HostSession.Run(node, d);
			// An actor and a use case are refused as ends. The next two calls show a note is
			// accepted as either destination or source.
			Assert.Equal("$create_note_link: disabled", HostSession.Run("$create_note_link", d + ".Actor1", d + ".UseCase1"));
			Assert.Equal("$create_note_link: done", HostSession.Run("$create_note_link", d + ".Actor1", d + ".Note1"));
			Assert.Equal("$create_note_link: done", HostSession.Run("$create_note_link", d + ".Note1", d + ".UseCase1"));
		}

		[Fact]
		public void Node_made_in_a_node_takes_a_name_the_diagram_does_not_show_and_keeps_its_size()
		{
			string states = Diagram("State Diagram"), useCases = Diagram("Use Case Diagram");
			HostSession.Run("$create_state", states);
			HostSession.Run("$create_state", states + ".State1");
			HostSession.Run("$create_usecase", useCases);
			HostSession.Run("$create_system_boundary", useCases);
			HostSession.Run("$create_usecase", useCases + ".SystemBoundary1");
			// The project is opened again before the checks, so the nested nodes and their bounds
			// must still be there after reopening.
			m_project = HostSession.OpenProject(m_folder);
			foreach (string made in new[] { states + ".State1.State2", useCases + ".SystemBoundary1.UseCase2" })
			{
				Element node = ModelAccess.getInstance().FindByName(made);
				Assert.NotNull(node);
				// The diagram name is cut at the first dot after the project's name and its dot.
				// With a project P and a path P.D.State1.State2, the search starts after "P." and
				// stops before .State1, giving P.D.
				string[] bounds = ((ReferenceCollection)ModelAccess.getInstance().FindByName(made.Substring(0, made.IndexOf('.', m_project.getName().Length + 1))))
					.findReference(node.getUniqueName().getID()).getPropertyValue("bounds").Split(',');
				// Bounds read as x,y,width,height, and both width and height must be above zero.
				Assert.True(int.Parse(bounds[2]) > 0 && int.Parse(bounds[3]) > 0, made + ": " + string.Join(",", bounds));
			}
		}

		[Fact]
		public void Choose_class_lists_the_model_classes_and_binds_the_one_chosen()
		{
			string sequence = ModelAccess.QualifiedName(Created("$create_sequence_diagram", "Zoo"));
			HostSession.Run("$create_object", sequence);
			string listed = null;
			string result = SdrTests.Answering(() => HostSession.Run("$diagram.interaction.choose_class", sequence + ".Object1"), form =>
			{
				TreeView tree = SdrTests.Find<TreeView>(form);
				// The classes are taken one level below the tree's roots. Only texts starting with
				// Zoo. are kept, in the order the tree lists them.
				TreeNode[] classes = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).ToArray();
				listed = string.Join(",", classes.Select(n => n.Text).Where(n => n.StartsWith("Zoo.")));
				tree.SelectedNode = classes.First(n => n.Text == "Zoo.Tiger");
				return (Button)form.AcceptButton;
			});
			Assert.Equal("Zoo.IAnimal,Zoo.Lion,Zoo.Tiger", listed);
			Assert.Equal("$diagram.interaction.choose_class: done", result);
			// Binding stores the chosen class's full name in the object's Instantiates property.
			Assert.Equal("Zoo.Tiger", ModelAccess.getInstance().FindByName(sequence + ".Object1").getPropertyValue("Instantiates"));
		}

		[Fact]
		public void Project_file_not_named_after_its_folder_is_checked_out_for_a_new_diagram()
		{
			// The diagram is made through the action on the Zoo package and must be a Use Case
			// Diagram.
			Assert.Equal("Use Case Diagram", Created("$create_use_case_diagram", "Zoo").getUniqueName().getMetaclass());
		}

		[Fact]
		public void Default_diagram_draws_what_its_package_holds_apart_and_lets_it_go_with_the_element()
		{
			string png = Path.Combine(m_folder, "zoo.png");
			// Png must not report a 0x0 size for the project's default diagram or for Zoo's.
			Assert.DoesNotContain(": 0x0", HostSession.Png(m_project.getName() + ".PackageDiagram1", png));
			Assert.DoesNotContain(": 0x0", HostSession.Png(m_project.getName() + ".Zoo.PackageDiagram1", png));
			ReferenceCollection zoo = (ReferenceCollection)Find("Zoo.PackageDiagram1");
			// The project's default diagram must show the Zoo package itself.
			Assert.NotNull(((ReferenceCollection)Find("PackageDiagram1")).FindReferenceForOrigin((Entity)Find("Zoo")));
			((Entity)Find("Zoo")).createChildReferenceCollection("Use Case Diagram", null);
			// The update runs before the bounds are read, so the new use case diagram has bounds
			// on Zoo's default diagram.
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.update();
			// Each bounds string x,y,width,height becomes a Rectangle. Each box may intersect only
			// itself, which is why Single is used.
			Rectangle[] boxes = new[] { "Lion", "Tiger", "IAnimal", "UseCaseDiagram1" }.Select(n => zoo.FindReferenceForOrigin((Entity)Find("Zoo." + n)).getPropertyValue("bounds"))
				.Select(b => b.Split(',').Select(int.Parse).ToArray()).Select(b => new Rectangle(b[0], b[1], b[2], b[3])).ToArray();
			foreach (Rectangle box in boxes)
				Assert.Single(boxes.Where(other => other.IntersectsWith(box)));

			// Zoo.cs is rewritten with Lion only and the project is reopened. Tiger and IAnimal
			// must leave the default diagram, while Lion and the use case diagram stay.
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\n{\n    public class Lion\n    {\n    }\n}\n");
			m_project = HostSession.OpenProject(m_folder);
			zoo = (ReferenceCollection)Find("Zoo.PackageDiagram1");
			Assert.Equal(new[] { "Lion", "UseCaseDiagram1" }, zoo.AllReferences.Cast<Reference>().Select(r => r.getEntity().getName()).OrderBy(n => n).ToArray());
			ReferenceCollection actedIn;
			// Subject for Lion must give back no diagram once the project is reopened.
			HostSession.Subject(m_project.getName() + ".Zoo.Lion", out actedIn);
			Assert.Null(actedIn);
		}
	}
}
