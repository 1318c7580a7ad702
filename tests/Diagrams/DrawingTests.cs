/*
 * Each test gets a fresh temporary folder with an empty project file and a Shop namespace holding
 * Order, which it opens as a project in a started session. Dispose closes the project, restores
 * the working directory and deletes the folder. Diagrams are made on the model directly or through
 * a registered action, then filled by running commands by name. Their drawn shapes are read back
 * through the diagram manager so their boxes can be checked.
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
	/// How diagrams of a user's C# project are drawn from the start, each diagram made behind the
	/// licence check: a state made without a size, and the collaboration view of a self message.
	/// </summary>
	[Collection("Start")]
	public class DrawingTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "drawing-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initialisers run before the constructor body, so this holds the working directory
		/// from before the session starts; Dispose puts it back whatever a test changed it to.
		/// </summary>
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;

		public DrawingTests()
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

		/// <summary>
		/// Applies the action named by actionId to the element, with the element's diagram and a
		/// fresh reference collection template, and asserts that CanApply is false while Apply
		/// still succeeds. The result is the qualified name of the last reference collection among
		/// the subject's children, taken to be the diagram just made.
		/// </summary>
		private static string Created(string actionId, string element)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(element, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			Assert.False(action.CanApply(context));
			Assert.True(action.Apply(context));
			return ModelAccess.QualifiedName(((Entity)subject).getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection));
		}

		private static IDiagramElement Shown(string element)
		{
			Entity entity = (Entity)ModelAccess.getInstance().FindByName(element);
			// The diagram's name is the element's name cut eight characters past where "Diagram1."
			// starts, which ends just after "Diagram1": "P.StateDiagram1.State1" gives
			// "P.StateDiagram1".
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(element.Substring(0, element.IndexOf("Diagram1.") + 8));
			return DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID()).DiagramService
				.getDiagramElement(d.FindReferenceForOrigin(entity).getUniqueName().getID());
		}

		[Fact]
		public void State_made_without_a_size_keeps_its_name_off_its_rounded_ends()
		{
			string d = ModelAccess.QualifiedName(m_project.createChildReferenceCollection("State Diagram", null));
			HostSession.Run("$create_state", d);
			IShape shape = (IShape)Shown(d + ".State1").Shape;
			// NameLabelShape is a non-public property read by reflection; if it is renamed,
			// GetProperty returns null and the test fails with a null reference.
			IShape label = (IShape)shape.GetType().GetProperty("NameLabelShape", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shape, null);
			// The 20 is the room asked beyond the label's preferred width: a label preferring 60
			// needs a box at least 80 wide.
			Assert.True(shape.DisplayBox.Width >= ((INodeShape)label).getPreferredSize().Width + 20, shape.DisplayBox + " " + label.DisplayBox);
		}

		[Fact]
		public void Collaboration_view_of_a_self_message_loops_its_link_and_draws_nothing_at_the_origin()
		{
			string d = Created("$create_sequence_diagram", m_project.getName() + ".Shop");
			HostSession.Run("$create_object", d);
			HostSession.Run("$create_object", d);
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2");
			HostSession.Run("$diagram.interaction.tbx.create_self_message_link", d + ".Object1.Activation1", d + ".Object1.Activation1");
			Assert.Equal("$diagram.interaction.show_as_collaboration: done", HostSession.Run("$diagram.interaction.show_as_collaboration", d));
			HostSession.Png(d, Path.Combine(m_folder, "collaboration.png"));
			ReferenceCollection rc = (ReferenceCollection)ModelAccess.getInstance().FindByName(d);
			IDiagramService diagram = DiagramManagerAccess.Manager.openDiagram(rc.getUniqueName().getID()).DiagramService;
			// Single requires exactly one collaboration link of Object1 that starts and ends at
			// the same object, which is the self message's link in the collaboration view.
			Link self = ((Entity)ModelAccess.getInstance().FindByName(d + ".Object1")).getChildEntities().OfType<Link>().Single(l => l.getUniqueName().getMetaclass() == "Collaboration Link" && l.Destination == l.Source);
			IShape link = diagram.getDiagramElement(rc.FindReferenceForOrigin(self).getUniqueName().getID()).Shape;
			// The last link under the activation is the self message made above; its label must
			// have been placed somewhere other than the point 0,0.
			Link message = ((Entity)ModelAccess.getInstance().FindByName(d + ".Object1.Activation1")).getChildEntities().OfType<Link>().Last();
			IShape label = diagram.getDiagramElement(rc.FindReferenceForOrigin(message).getUniqueName().getID()).Shape;
			Assert.True(link.DisplayBox.Width > 0 && link.DisplayBox.Height > 0 && label.DisplayBox.Location != Point.Empty, link.DisplayBox + " " + label.DisplayBox);
		}
	}
}
