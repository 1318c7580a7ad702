using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A branched activation of a sequence diagram made behind the licence check, from the start:
	/// message 1 from Object1 starts an activation on Object2 that sends 1.1 to Object3 and 1.2 to
	/// Object4, and 1.2 is branched with 1.1, so it goes from an activation of its own on Object2.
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

		/// <summary>
		/// The branched activation sends a second message, to Object3, and in the next start either
		/// of its two messages is deleted: the activation stays with the other.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Deleting_a_message_of_a_branched_activation_leaves_its_other_message(bool branchedOne)
		{
			Entity branched = Branched();
			HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(branched), m_diagram + ".Object3");
			HostSession.OpenProject(m_folder);
			branched = (Entity)ModelAccess.getInstance().findElement(branched.getUniqueName().getID());
			Link[] sent = branched.getChildEntities().OfType<Link>().ToArray();
			Link deleted = sent.Single(m => (m.getPropertyValue("branchingAnchorUid") != null) == branchedOne), other = sent.Single(m => m != deleted);
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(deleted)));
			Assert.True(deleted.isDeleted());
			Assert.False(branched.isDeleted());
			Assert.Equal(new[] { other }, branched.getChildEntities().OfType<Link>().ToArray());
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
