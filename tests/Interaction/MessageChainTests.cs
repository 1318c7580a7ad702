/*
 * Creates a sequence diagram with three objects and draws its message tree in the constructor,
 * keeping Object1, the activation that message 1 opens on Object2, and the nesting message 1.2 as
 * fields. The tests delete 1.2 together with its nested call, branch 1.2 with the message before
 * it, and draw a return link twice from the same activation. Messages only reads Message Link
 * children sitting directly under an object's activations.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// Messages of a sequence diagram made behind the licence check, drawn and changed from the start:
	/// chains 1, 2 and 3 from Object1, and from the activation message 1 starts on Object2 the
	/// messages 1.1 and 1.2 to Object3, where 1.2 calls 1.2.1 back to Object2.
	/// </summary>
	[Collection("Start")]
	public class MessageChainTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "msgchain-" + Guid.NewGuid().ToString("N"));
		private readonly string m_diagram;
		private readonly Entity m_object1, m_called;
		private readonly Link m_nesting;

		public MessageChainTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, Path.GetFileName(m_folder) + ".csproj"), "<Project />");
			HostSession.Start();
			Entity project = HostSession.OpenProject(m_folder);
			m_diagram = Host.ToolStateChooserTests.Diagram(project, "$create_sequence_diagram", "$create_object", "$create_object", "$create_object");
			foreach (string to in new[] { "Object2", "Object3", "Object2" })
				HostSession.Run("$diagram.interaction.tbx.create_message_link", m_diagram + ".Object1", m_diagram + "." + to);
			m_object1 = (Entity)ModelAccess.getInstance().FindByName(m_diagram + ".Object1");
			// m_called is the activation on Object2 that receives Object1's first message.
			m_called = (Entity)Messages(m_object1).First().Destination;
			foreach (int i in new[] { 1, 2 })
				HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(m_called), m_diagram + ".Object3");
			// The last Link child of the activation is taken as 1.2.
			m_nesting = m_called.getChildEntities().OfType<Link>().Last();
			// Sent from 1.2's activation on Object3 back to Object2, this becomes the nested call
			// 1.2.1.
			HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(m_nesting.Destination), m_diagram + ".Object2");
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

		/// <summary>The messages sent from the object's activations.</summary>
		private static Link[] Messages(Entity o)
		{
			return o.getChildEntities().OfType<Entity>().SelectMany(a => a.getChildEntities().OfType<Link>()).Where(l => l.getUniqueName().getMetaclass() == "Message Link").ToArray();
		}

		/// <summary>The chains keep their numbers, and the activations of Object2 their order, its first activation staying.</summary>
		[Fact]
		public void Deleting_a_message_with_a_nested_one_keeps_the_chain_numbers()
		{
			// Each of Object1's messages carries its chain number in ChainNumber.
			Assert.Equal(new[] { "1", "2", "3" }, Messages(m_object1).Select(m => m.getPropertyValue("ChainNumber")).ToArray());
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(m_nesting)));
			Assert.True(m_nesting.isDeleted());
			Assert.Equal(new[] { "1", "2", "3" }, Messages(m_object1).Select(m => m.getPropertyValue("ChainNumber")).ToArray());
			// Children of Object2 without an OrderNumber are skipped, leaving the activations
			// numbered 1 and 2.
			Assert.Equal(new[] { "1", "2" }, ((Entity)m_called.getParent()).getChildEntities().OfType<Entity>().Select(a => a.getPropertyValue("OrderNumber")).Where(n => n != null).ToArray());
		}

		[Fact]
		public void Branched_message_keeps_nothing_of_its_template()
		{
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Id(m_nesting)));
			// The branched message is the one carrying branchingAnchorUid.
			Link branched = Messages((Entity)m_called.getParent()).Single(m => m.getPropertyValue("branchingAnchorUid") != null);
			// hasProperty must report none of these three properties on the branched message.
			Assert.Equal(new[] { false, false, false }, new[] { "Source", "Destination", "Copying_Un_Progress" }.Select(branched.hasProperty).ToArray());
		}

		[Fact]
		public void Second_return_link_from_an_activation_is_disabled()
		{
			// The caller is the activation on Object1 that sends message 1.
			string caller = Id(Messages(m_object1).First().Source);
			Assert.Equal("$diagram.interaction.tbx.create_return_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_return_message_link", Id(m_called), caller));
			// A second identical request reports disabled instead of adding a link.
			Assert.Equal("$diagram.interaction.tbx.create_return_message_link: disabled", HostSession.Run("$diagram.interaction.tbx.create_return_message_link", Id(m_called), caller));
			// Exactly one Return Link must remain under the activation.
			Assert.Single(m_called.getChildEntities().OfType<Link>(), l => l.getUniqueName().getMetaclass() == "Return Link");
		}
	}
}
