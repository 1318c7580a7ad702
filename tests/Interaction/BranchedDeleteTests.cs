using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A branched activation that sends two messages, from the start: message 1 from Object1 starts
	/// an activation on Object2 that sends 1.1 to Object3 and 1.2 to Object4, 1.2 is branched with
	/// 1.1, and a second message is drawn from its branched activation to Object3.
	/// </summary>
	[Collection("Start")]
	public class BranchedDeleteTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "brdelete-" + Guid.NewGuid().ToString("N"));
		private readonly string m_diagram;
		private readonly Entity m_object2;
		private readonly Entity m_branched;

		public BranchedDeleteTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, Path.GetFileName(m_folder) + ".csproj"), "<Project />");
			HostSession.Start();
			Entity project = HostSession.OpenProject(m_folder);
			m_diagram = Host.ToolStateChooserTests.Diagram(project, "$create_sequence_diagram", "$create_object", "$create_object", "$create_object", "$create_object");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", m_diagram + ".Object1", m_diagram + ".Object2");
			m_object2 = (Entity)ModelAccess.getInstance().FindByName(m_diagram + ".Object2");
			string called = Id(Activations(m_object2).Single());
			foreach (string to in new[] { "Object3", "Object4" })
				HostSession.Run("$diagram.interaction.tbx.create_message_link", called, m_diagram + "." + to);
			HostSession.Run("$diagram.interaction.branch_with_prev", Id(Activations(m_object2).SelectMany(Messages).Last()));
			m_branched = Activations(m_object2).Single(a => a.getObjectPropertyValue("Anchor_Activation") != null);
			HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(m_branched), m_diagram + ".Object3");
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static string Id(Element e)
		{
			return e.getUniqueName().getID().ToString();
		}

		private static Entity[] Activations(Entity o)
		{
			return o.getChildEntities().OfType<Entity>().Where(a => a.getUniqueName().getMetaclass() == "Activation").ToArray();
		}

		private static Link[] Messages(Entity activation)
		{
			return activation.getChildEntities().OfType<Link>().Where(l => l.getUniqueName().getMetaclass() == "Message Link").ToArray();
		}

		private IShape Shape(IDiagramView view, Element element)
		{
			ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName(m_diagram);
			return view.DiagramService.getDiagramElement(diagram.findReference(element.getUniqueName().getID()).getUniqueName().getID()).Shape;
		}

		/// <summary>The message's number and whether its arrow leaves at the height of the box of the activation sending it.</summary>
		private Tuple<string, bool> Drawn(Link message)
		{
			ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName(m_diagram);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			Rectangle box = Shape(view, message.Source).DisplayBox;
			Point from = ((ILinkShape)Shape(view, message)).SourcePoint;
			return Tuple.Create(diagram.findReference(message.getUniqueName().getID()).getPropertyValue("SequenceNumber"),
				from.Y >= box.Top && from.Y <= box.Bottom);
		}

		/// <summary>
		/// In the start it was drawn in, the branched activation stays branched with its second
		/// message, and its box reaches down to that message's arrow.
		/// </summary>
		[Fact]
		public void A_branched_activation_reaches_down_to_its_second_message()
		{
			Assert.NotNull(m_branched.getObjectPropertyValue("Anchor_Activation"));
			Assert.Equal(Tuple.Create("1.3", true), Drawn(Messages(m_branched)[1]));
		}

		/// <summary>
		/// In the next start the branched message is deleted or branched with none: the other
		/// message stays on the branched activation, branched in its place, and is drawn from it
		/// with the number the chain gives; deleted too, it takes the activation with it.
		/// </summary>
		[Theory]
		[InlineData("$delete", "1.2")]
		[InlineData("$diagram.interaction.branch_with_none", "1.3")]
		public void The_branched_message_gone_leaves_the_other_drawn_from_its_activation(string action, string number)
		{
			HostSession.OpenProject(m_folder);
			Entity branched = (Entity)ModelAccess.getInstance().findElement(m_branched.getUniqueName().getID());
			Link first = Messages(branched)[0], other = Messages(branched)[1];
			string anchor = first.getPropertyValue("branchingAnchorUid");
			Assert.Equal(action + ": done", HostSession.Run(action, Id(first)));
			Assert.Equal(new[] { other }, Messages(branched));
			Assert.Equal(anchor, other.getPropertyValue("branchingAnchorUid"));
			Assert.Equal(Tuple.Create(number, true), Drawn(other));

			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(other)));
			Assert.True(branched.isDeleted());
			Assert.Single(Activations((Entity)ModelAccess.getInstance().FindByName(m_diagram + ".Object2")));
		}
	}
}
