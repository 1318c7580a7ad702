using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A user's method traced to a sequence diagram behind the licence check, from the start: Gate.Pass asks the pump's levels
	/// (1.1) in a foreach holding an if (1.2) and an else (1.3), creates a barge (1.4) and lifts it (1.5) in a for block,
	/// hurries (1.6) and eases (1.7) under a switch's cases and writes under its default (1.8), drains in a try (1.9) and fails
	/// in its catch (1.10); the Lift is branched with the Barge creation before it and its branched activation sends a second
	/// message to the log.
	/// </summary>
	[Collection("Start")]
	public class BranchActivationDeleteTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchactivationdelete-" + Guid.NewGuid().ToString("N"));

		public BranchActivationDeleteTests()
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
		/// The branched activation deleted in a later start takes both its messages away: Hurry, Ease, Write, Drain and Fail
		/// move two numbers up, each case and the default block still heading its message; an undo puts the numbers back.
		/// </summary>
		[Fact]
		public void Deleting_a_branched_activation_with_two_messages_moves_the_later_blocks_with_their_messages()
		{
			File.WriteAllText(Path.Combine(m_folder, "Gate.cs"), "using System;\nusing System.Collections.Generic;\nnamespace Canal\n{\n" +
				"\tpublic class Barge { public Barge(int n) { } }\n" +
				"\tpublic class Pump { public List<int> Levels() { return null; } public void Lift(Barge b) { } public void Stop() { } public void Hurry() { } public void Ease() { } public void Drain() { } }\n" +
				"\tpublic class Log { public void Note(int n) { } public void Write(string s) { } public void Fail(string s) { } }\n" +
				"\tpublic class Gate\n\t{\n\t\tprivate Pump pump = new Pump();\n\t\tprivate Log log = new Log();\n" +
				"\t\tpublic void Pass(int count, string kind) { foreach (int n in pump.Levels()) { if (n > 0) { log.Note(n); } else { pump.Stop(); } } " +
				"for (int i = 0; i < count; i++) { Barge g = new Barge(i); pump.Lift(g); } " +
				"switch (kind) { case \"fast\": pump.Hurry(); break; case \"slow\": pump.Ease(); break; default: log.Write(kind); break; } " +
				"try { pump.Drain(); } catch (Exception e) { log.Fail(e.Message); } }\n\t}\n}\n");
			string project = HostSession.OpenProject(m_folder).getName();
			ReferenceCollection diagram = SdrTests.Generated(project + ".Canal.Gate.Pass", "Gate.Pass");
			Func<string, Link> message = name => BlockOrderTests.All(diagram).OfType<Link>().Single(m => !m.isDeleted() && (m.getPropertyValue("Operation") ?? "").StartsWith(name + "("));
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Id(message("Lift"))));
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link",
				Id(message("Lift").Source), Id(message("Write").Destination)));
			HostSession.OpenProject(m_folder);
			diagram = ModelAccess.getInstance().Diagrams.Cast<ReferenceCollection>().Single(d => d.getName() == "Gate.Pass" && d.Project.getName() == project);
			string[] drawn = BranchBlockUndoTests.Drawn(diagram, true);
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(message("Lift").Source)));
			Assert.Equal(new[] { "1 Pass", "block", "1.1 Levels", "block", "1.2 Note", "block", "1.3 Stop", "block", "1.4 Barge",
				"block", "block", "1.5 Hurry", "block", "1.6 Ease", "block", "1.7 Write", "block", "1.8 Drain", "block", "1.9 Fail" }, BranchBlockUndoTests.Drawn(diagram, true));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.Equal(drawn, BranchBlockUndoTests.Drawn(diagram, true));
		}

		private static string Id(Element e)
		{
			return e.getUniqueName().getID().ToString();
		}
	}
}
