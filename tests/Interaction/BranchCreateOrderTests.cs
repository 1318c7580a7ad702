using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A user's method traced to a sequence diagram behind the licence check, from the start: Pier.Load notes or lowers in a
	/// foreach's if and else, creates a barrel (1.3) and stacks it (1.4) in a for block, seals under a switch's case (1.5),
	/// writes under its default (1.6), lowers in a try (1.7) and fails in its catch (1.8); the Stack is branched with the
	/// Barrel creation before it.
	/// </summary>
	[Collection("Start")]
	public class BranchCreateOrderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchcreate-" + Guid.NewGuid().ToString("N"));

		public BranchCreateOrderTests()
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
		/// A message drawn from the branched activation to the book comes after Stack, 1.5; the switch, case, default, try and
		/// catch blocks move one number on with Seal, Write, Lower and Fail, each heading its message, also in the project opened again.
		/// </summary>
		[Fact]
		public void Message_drawn_from_a_branched_activation_moves_the_later_blocks_of_its_anchors_activation()
		{
			File.WriteAllText(Path.Combine(m_folder, "Pier.cs"), "using System;\nusing System.Collections.Generic;\nnamespace Harbour\n{\n" +
				"\tpublic class Barrel { public Barrel(int n) { } }\n\tpublic class Winch { public void Stack(Barrel b) { } public void Seal() { } public void Lower() { } }\n" +
				"\tpublic class Book { public void Write(string s) { } public void Fail(string s) { } public void Note(int n) { } }\n" +
				"\tpublic class Pier\n\t{\n\t\tprivate Winch winch = new Winch();\n\t\tprivate Book book = new Book();\n" +
				"\t\tpublic void Load(List<int> items, int count, string kind) { foreach (int n in items) { if (n > 0) { book.Note(n); } else { winch.Lower(); } } " +
				"for (int i = 0; i < count; i++) { Barrel b = new Barrel(i); winch.Stack(b); } switch (kind) { case \"oil\": winch.Seal(); break; default: book.Write(kind); break; } " +
				"try { winch.Lower(); } catch (Exception e) { book.Fail(e.Message); } }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Harbour.Pier.Load", "Pier.Load");
			Func<string, Link> message = name => BlockOrderTests.All(diagram).OfType<Link>().Single(m => !m.isDeleted() && (m.getPropertyValue("Operation") ?? "").StartsWith(name + "("));
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Id(message("Stack"))));
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link",
				Id(message("Stack").Source), Id(message("Write").Destination)));
			string[] drawn = { "1 Load", "block", "block", "1.1 Note", "block", "1.2 Lower", "block", "1.3 Barrel", "1.4 Stack", "1.5 Harbour.Pier.book",
				"block", "block", "1.6 Seal", "block", "1.7 Write", "block", "1.8 Lower", "block", "1.9 Fail" };
			Assert.Equal(drawn, BranchBlockUndoTests.Drawn(diagram, true));
			string project = HostSession.OpenProject(m_folder).getName();
			Assert.Equal(drawn, BranchBlockUndoTests.Drawn(ModelAccess.getInstance().Diagrams.Cast<ReferenceCollection>()
				.Single(d => d.getName() == "Pier.Load" && d.Project.getName() == project), true));
		}

		private static string Id(Element e)
		{
			return e.getUniqueName().getID().ToString();
		}
	}
}
