using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A user's method traced to a sequence diagram behind the licence check, from the start: Dock.Unload
	/// creates a crate (1.1) and adds it (1.2) in a for block, then hurries the crane under a switch's case (1.3) and notes
	/// the mode under its default (1.4); the Add is branched with the Crate creation before it.
	/// </summary>
	[Collection("Start")]
	public class BranchDeleteOrderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchdelete-" + Guid.NewGuid().ToString("N"));

		public BranchDeleteOrderTests()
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
		/// The branched Add deleted, the case and default blocks move up with Hurry and Note, and an undo puts them back; the open
		/// diagram draws the case block inside the switch block, as far right of it as when generated.
		/// </summary>
		[Fact]
		public void Deleting_a_branched_message_moves_the_later_blocks_with_their_messages()
		{
			File.WriteAllText(Path.Combine(m_folder, "Dock.cs"), "using System.Collections.Generic;\nnamespace Wharf\n{\n" +
				"\tpublic class Crate { public Crate(int n) { } }\n\tpublic class Crane { public void Hurry() { } }\n\tpublic class Ledger { public void Note(string s) { } }\n" +
				"\tpublic class Dock\n\t{\n\t\tprivate Crane crane = new Crane();\n\t\tprivate Ledger ledger = new Ledger();\n\t\tprivate List<Crate> crates = new List<Crate>();\n" +
				"\t\tpublic void Unload(int count, string mode) { for (int i = 0; i < count; i++) { Crate fresh = new Crate(i); crates.Add(fresh); } " +
				"switch (mode) { case \"fast\": crane.Hurry(); break; default: ledger.Note(mode); break; } }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Wharf.Dock.Unload", "Dock.Unload");
			int generated = Indent(diagram);
			Assert.True(generated > 0);
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Add(diagram)));
			string[] branched = BranchBlockUndoTests.Drawn(diagram, true);
			Assert.Equal("$delete: done", HostSession.Run("$delete", Add(diagram)));
			Assert.Equal(new[] { "1 Unload", "block", "1.1 Crate", "block", "block", "1.2 Hurry", "block", "1.3 Note" }, BranchBlockUndoTests.Drawn(diagram, true));
			Assert.Equal(generated, Indent(diagram));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.Equal(branched, BranchBlockUndoTests.Drawn(diagram, true));
			Assert.Equal(generated, Indent(diagram));
		}

		/// <summary>How far right of the switch block the open diagram draws its case block.</summary>
		private static int Indent(ReferenceCollection diagram)
		{
			IDiagramService view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService;
			Func<string, int> x = type => view.getDiagramElement(diagram.findReference(BlockOrderTests.All(diagram)
				.First(e => !e.isDeleted() && e.getPropertyValue("StatementType") == type).getUniqueName().getID()).getUniqueName().getID()).Shape.DisplayBox.X;
			return x("case") - x("switch");
		}

		/// <summary>The id of the diagram's Add message.</summary>
		private static string Add(Entity parent)
		{
			foreach (Entity child in parent.getChildEntities())
			{
				if (!child.isDeleted() && (child.getPropertyValue("Operation") ?? "").StartsWith("'Add("))
					return child.getUniqueName().getID().ToString();
				string found = Add(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
