/*
 * Drives a user's C# project through the started host and checks the diagrams it makes. The
 * constructor writes a temp folder holding a bare project file and one source with class Order in
 * namespace Shop, starts the session and opens the folder. Dispose closes the project, restores
 * the working directory and deletes the folder. Created makes a diagram through its action's
 * context, and Shown and Field reach a drawn element and the private fields of its shape. Each
 * test runs host actions by name, then reads shape boxes or model properties.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// The diagram kinds of a user's C# project from the start, each diagram made behind the licence
	/// check: nodes made in a subsystem and a node, a decision, a composite state laid out, an actor
	/// object on a sequence diagram, messages from an actor's first activation, Choose Class's class
	/// entries and a message's arrow on a collaboration diagram. Namespace Shop holds Order.
	/// </summary>
	[Collection("Start")]
	public class UserDiagramTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps each test's files apart; the folder and everything in it
		/// are deleted in Dispose.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "userdiagrams-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Captured at construction so Dispose can put the working directory back after the
		/// session.
		/// </summary>
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;

		public UserDiagramTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>A diagram its create action makes on the element named, past the licence check of the action's CanApply.</summary>
		private static string Created(string actionId, string element)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(element, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			// Pins that CanApply reports false here while Apply still makes the diagram; if either
			// assertion changes, every test that uses this helper fails.
			Assert.False(action.CanApply(context));
			Assert.True(action.Apply(context));
			// The new diagram is taken as the subject's last reference collection child, so this
			// relies on it being appended after any diagrams already there.
			return ModelAccess.QualifiedName(((Entity)subject).getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection));
		}

		private static IDiagramElement Shown(string element)
		{
			Entity entity = (Entity)ModelAccess.getInstance().FindByName(element);
			// Cuts the path right after "Diagram1": IndexOf finds the first "Diagram1." and adding
			// 8 drops its dot, so "P.XDiagram1.Node1.Component1" yields "P.XDiagram1".
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(element.Substring(0, element.IndexOf("Diagram1.") + 8));
			// Opens the diagram's view and looks up the drawn element by the id of the reference
			// whose origin is the entity.
			return DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin(entity).getUniqueName().getID());
		}

		/// <summary>
		/// Same lookup for a model element given directly, with the diagram named in full.
		/// </summary>
		private static IDiagramElement Shown(string diagram, Element element)
		{
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			return DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin((Entity)element).getUniqueName().getID());
		}

		private static object Field(object o, string name)
		{
			// Reads a non-public instance field by name; GetField returns null for a missing name,
			// so a renamed field shows up as a NullReferenceException.
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		[Fact]
		public void Components_made_in_a_subsystem_or_node_lie_apart_inside_it()
		{
			foreach (string kind in new[] { "component", "deployment" })
			{
				// Each kind gets its own diagram on the project, so the container differs:
				// Subsystem1 on the component diagram, Node1 on the deployment one.
				string d = Created("$create_" + kind + "_diagram", m_project.getName());
				string container = d + (kind == "component" ? ".Subsystem1" : ".Node1");
				HostSession.Run(kind == "component" ? "$create_subsystem" : "$create_node", d);
				// Two components go into the same container, and the second is expected as
				// Component2.
				Assert.StartsWith("$create_component: done", HostSession.Run("$create_component", container));
				Assert.StartsWith("$create_component: done", HostSession.Run("$create_component", container));
				Rectangle outer = Shown(container).Shape.DisplayBox, first = Shown(container + ".Component1").Shape.DisplayBox, second = Shown(container + ".Component2").Shape.DisplayBox;
				// Both boxes must lie wholly inside the container and must not overlap; a failure
				// prints all three rectangles.
				Assert.True(outer.Contains(first) && outer.Contains(second) && !first.IntersectsWith(second), outer + " " + first + " " + second);
			}
		}

		[Fact]
		public void Decision_made_without_a_size_is_drawn()
		{
			string d = Created("$create_activity_diagram", m_project.getName());
			Assert.StartsWith("$create_decision: done", HostSession.Run("$create_decision", d));
			// The decision is made with no size given, so its box must come out at 30 by 30.
			Assert.Equal(new Size(30, 30), Shown(d + ".Decision1").Shape.DisplayBox.Size);
		}

		[Fact]
		public void Full_layout_keeps_a_state_where_it_lies_in_its_composite_state()
		{
			string d = ModelAccess.QualifiedName(m_project.createChildReferenceCollection("State Diagram", null));
			HostSession.Run("$create_state", d);
			HostSession.Run("$create_state", d);
			// State3 is made inside State1, which makes State1 composite; the transition from
			// State1 to State2 gives the layout a link to route.
			HostSession.Run("$create_state", d + ".State1");
			HostSession.Run("$create_transition_link", d + ".State1", d + ".State2");
			// Measured afresh on each call, so after the reopen it reads the reloaded shapes; the
			// value is State3's location minus State1's.
			Func<Size> offset = () => (Size)Shown(d + ".State1.State3").Shape.DisplayBox.Location - (Size)Shown(d + ".State1").Shape.DisplayBox.Location;
			Size before = offset();
			HostSession.Run("$do_full_layout", d);
			// Closing and reopening checks the offset that was saved, not only the one held in
			// memory.
			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			Assert.Equal(before, offset());
		}

		[Fact]
		public void Actor_object_shows_its_name_below_its_icon()
		{
			string d = Created("$create_sequence_diagram", m_project.getName() + ".Shop");
			HostSession.Run("$create_object_actor", d);
			IShape shape = (IShape)Shown(d + ".Object1").Shape;
			// The name label is reached through a non-public property of the shape.
			IShape label = (IShape)shape.GetType().GetProperty("NameLabelShape", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shape, null);
			// Passes when the label has height and its bottom is at most 70 pixels below the top
			// of the actor's box.
			Assert.True(label.DisplayBox.Height > 0 && label.DisplayBox.Bottom <= shape.DisplayBox.Top + 70, shape.DisplayBox + " " + label.DisplayBox);
		}

		[Fact]
		public void Messages_sent_from_the_first_activation_of_an_actor_follow_in_chains()
		{
			string d = Created("$create_sequence_diagram", m_project.getName() + ".Shop");
			HostSession.Run("$create_object_actor", d);
			HostSession.Run("$create_object", d);
			// The first message starts Object1's Activation1, and the self message then goes from
			// that same activation back to itself.
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2");
			Assert.StartsWith("$diagram.interaction.tbx.create_self_message_link: done",
				HostSession.Run("$diagram.interaction.tbx.create_self_message_link", d + ".Object1.Activation1", d + ".Object1.Activation1"));
			Entity actor = (Entity)ModelAccess.getInstance().FindByName(d + ".Object1");
			// Collects the ChainNumber of every link under each of the actor's child entities, in
			// model order; the two messages must read "1" then "2".
			Assert.Equal(new[] { "1", "2" }, actor.getChildEntities().OfType<Entity>().SelectMany(a => a.getChildEntities().OfType<Link>()).Select(m => m.getPropertyValue("ChainNumber")).ToArray());
		}

		[Fact]
		public void Choose_class_entry_of_an_object_binds_it_to_the_class()
		{
			string d = Created("$create_collaboration_diagram", m_project.getName() + ".Shop");
			HostSession.Run("$create_object", d);
			IAction list = ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.choose_class_dynamic");
			// The dynamic list's entries are actions whose id is the base id plus a number; the
			// private _actionCounter plus one gives the id to run, e.g. a counter of 4 gives
			// "$diagram.interaction.choose_class_dynamic5".
			string entry = "$diagram.interaction.choose_class_dynamic" + ((int)list.GetType().GetField("_actionCounter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list) + 1);
			Assert.Equal(entry + ": done", HostSession.Run(entry, d + ".Object1"));
			// Order is the only class in the sources, and the entry must bind Object1 to it.
			Assert.Equal("Shop.Order", ModelAccess.getInstance().FindByName(d + ".Object1").getPropertyValue("Instantiates"));
		}

		[Fact]
		public void Message_arrow_on_a_collaboration_points_to_its_receiver()
		{
			string d = Created("$create_sequence_diagram", m_project.getName() + ".Shop");
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2");
			Assert.Equal("$diagram.interaction.show_as_collaboration: done", HostSession.Run("$diagram.interaction.show_as_collaboration", d));
			// Reopening makes the checks run on the saved collaboration view rather than the one
			// left in memory.
			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			HostSession.Png(d, Path.Combine(m_folder, "collaboration.png"));
			// The message is the single link under Object1's first activation.
			Link message = ((Entity)ModelAccess.getInstance().FindByName(d + ".Object1.Activation1")).getChildEntities().OfType<Link>().Single();
			object arrow = Field(Shown(d, message).Shape, "messageShape");
			// The sender's box must lie left of the receiver's.
			Assert.True(Shown(d, message.Source.getParent()).Shape.DisplayBox.X < Shown(d, message.Destination.getParent()).Shape.DisplayBox.X);
			// The arrow's private start point must lie right of its end point.
			Assert.True(((Point)Field(arrow, "start")).X > ((Point)Field(arrow, "end")).X);
		}
	}
}
