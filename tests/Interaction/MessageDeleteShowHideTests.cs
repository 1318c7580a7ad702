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
	/// A branched activation of a sequence diagram made behind the licence check, from the start:
	/// message 1 from Object1 starts an activation on Object2 that sends 1.1 to Object3 and 1.2 to
	/// Object4, and 1.2 is branched with 1.1, so it goes from an activation of its own on Object2,
	/// which may send a second message to Object3.
	/// </summary>
	[Collection("Start")]
	public class MessageDeleteShowHideTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "msgdelete-" + Guid.NewGuid().ToString("N"));
		private readonly string m_diagram;
		private readonly Entity m_object2;

		public MessageDeleteShowHideTests()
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
			HostSession.Run("$diagram.interaction.branch_with_prev", Id(Messages(m_object2).Last()));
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

		/// <summary>The messages sent from the object's activations.</summary>
		private static Link[] Messages(Entity o)
		{
			return Activations(o).SelectMany(a => a.getChildEntities().OfType<Link>()).Where(l => l.getUniqueName().getMetaclass() == "Message Link").ToArray();
		}

		private Entity Branched()
		{
			return (Entity)Messages(m_object2).Single(m => m.getPropertyValue("branchingAnchorUid") != null).Source;
		}

		/// <summary>The branched activation, after a second message is drawn from it to Object3.</summary>
		private Entity SendingTwo()
		{
			Entity branched = Branched();
			HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(branched), m_diagram + ".Object3");
			return branched;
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
		/// message, and its box reaches down to that message's arrow; in the next start that message
		/// is deleted: the activation stays with the branched one.
		/// </summary>
		[Fact]
		public void Deleting_a_message_of_a_branched_activation_leaves_its_other_message()
		{
			Entity branched = SendingTwo();
			Assert.NotNull(branched.getObjectPropertyValue("Anchor_Activation"));
			Assert.Equal(Tuple.Create("1.3", true), Drawn(branched.getChildEntities().OfType<Link>().ToArray()[1]));
			HostSession.OpenProject(m_folder);
			branched = (Entity)ModelAccess.getInstance().findElement(branched.getUniqueName().getID());
			Link[] sent = branched.getChildEntities().OfType<Link>().ToArray();
			Link deleted = sent.Single(m => m.getPropertyValue("branchingAnchorUid") == null), other = sent.Single(m => m != deleted);
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(deleted)));
			Assert.True(deleted.isDeleted());
			Assert.False(branched.isDeleted());
			Assert.Equal(new[] { other }, branched.getChildEntities().OfType<Link>().ToArray());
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
			int id = SendingTwo().getUniqueName().getID();
			HostSession.OpenProject(m_folder);
			Entity branched = (Entity)ModelAccess.getInstance().findElement(id);
			Link first = branched.getChildEntities().OfType<Link>().ToArray()[0], other = branched.getChildEntities().OfType<Link>().ToArray()[1];
			string anchor = first.getPropertyValue("branchingAnchorUid");
			Assert.Equal(action + ": done", HostSession.Run(action, Id(first)));
			Assert.Equal(new[] { other }, branched.getChildEntities().OfType<Link>().ToArray());
			Assert.Equal(anchor, other.getPropertyValue("branchingAnchorUid"));
			Assert.Equal(Tuple.Create(number, true), Drawn(other));

			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(other)));
			Assert.True(branched.isDeleted());
			Assert.Single(Activations((Entity)ModelAccess.getInstance().FindByName(m_diagram + ".Object2")));
		}

		/// <summary>The branched activation's one message unbranched or deleted takes the activation with it.</summary>
		[Theory]
		[InlineData("$diagram.interaction.branch_with_none")]
		[InlineData("$delete")]
		public void Branched_activation_left_without_messages_leaves_the_model(string action)
		{
			Entity branched = Branched();
			Assert.Equal(action + ": done", HostSession.Run(action, Id(branched.getChildEntities().OfType<Link>().Single())));
			Assert.True(branched.isDeleted());
			Assert.Single(Activations(m_object2));
		}
	}
}
