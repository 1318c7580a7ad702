using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>A message drawn from a block of a sequence diagram generated from a user's method behind the licence check, from the start.</summary>
	[Collection("Start")]
	public class BlockMessageOrderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "blockmessage-" + Guid.NewGuid().ToString("N"));

		public BlockMessageOrderTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Dock.Unload lifts, then in a for block drops and notes under an if block and lifts again, last drops: a
		/// message drawn from the if block to the crane comes after Note, 1.4, and the messages after it move one number on.
		/// </summary>
		[Fact]
		public void Message_drawn_from_a_block_comes_after_the_block_messages()
		{
			File.WriteAllText(Path.Combine(m_folder, "Dock.cs"), "namespace Wharf\n{\n" +
				"\tpublic class Crane { public void Lift() { } public void Drop() { } }\n\tpublic class Ledger { public void Note(string s) { } }\n" +
				"\tpublic class Dock\n\t{\n\t\tprivate Crane crane = new Crane();\n\t\tprivate Ledger ledger = new Ledger();\n" +
				"\t\tpublic void Unload(int count) { crane.Lift(); for (int i = 0; i < count; i++) { if (i % 2 == 0) { crane.Drop(); ledger.Note(\"even\"); } crane.Lift(); } crane.Drop(); }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Wharf.Dock.Unload", "Dock.Unload");
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link",
				Id(diagram, e => e.getPropertyValue("StatementType") == "if"), Id(diagram, e => e.getName() == "Wharf.Dock.crane")));
			Assert.Equal(new[] { "1 Unload", "1.1 Lift", "block", "block", "1.2 Drop", "1.3 Note", "1.4 Wharf.Dock.crane", "1.5 Lift", "1.6 Drop" },
				BranchBlockUndoTests.Drawn(diagram, true));
		}

		/// <summary>The id of the first element under parent that matches.</summary>
		private static string Id(Entity parent, Func<Entity, bool> match)
		{
			foreach (Entity child in parent.getChildEntities())
			{
				string found = match(child) ? child.getUniqueName().getID().ToString() : Id(child, match);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
