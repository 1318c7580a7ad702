using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A user's method traced to a sequence diagram behind the licence check, from the start: the
	/// Keeper activation of Round sends Take, Add and WriteLine in a for block (1.5 to 1.7), then
	/// Count and Report; Take is branched with IsDirty, the message before it from that block.
	/// </summary>
	[Collection("Start")]
	public class BranchOrderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchorder-" + Guid.NewGuid().ToString("N"));
		private readonly ReferenceCollection m_diagram;

		private static readonly string[] Before = { "1 Round", "1.1 <<create>>", "1.2 <<create>>", "1.3 IsDirty", "1.4 Clean" };
		private static readonly string[] After = { "1.7 Count", "1.8 Report" };

		public BranchOrderTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Keeper.cs"),
				"using System;\nusing System.Collections.Generic;\nnamespace Zoo\n{\n" +
				"\tpublic class Cage\n\t{\n\t\tpublic bool IsDirty() { return true; }\n\t\tpublic void Clean() { }\n\t\tpublic int Count() { return 1; }\n\t}\n" +
				"\tpublic class Pantry\n\t{\n\t\tpublic void Take(int n) { }\n\t}\n" +
				"\tpublic class Keeper\n\t{\n\t\tprivate Pantry pantry = new Pantry();\n" +
				"\t\tvoid Round(int days) { var log = new List<int>(); var cage = new Cage(); for (int i = 0; i < days; i++) { if (cage.IsDirty()) cage.Clean(); pantry.Take(i); log.Add(i); Console.WriteLine(i); } Report(cage.Count()); }\n" +
				"\t\tprivate void Report(int n) { }\n\t}\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
			m_diagram = SdrTests.Generated(Path.GetFileName(m_folder) + ".Zoo.Keeper.Round", "Keeper.Round");
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Id(Message("Take"))));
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

		private static IEnumerable<Link> Messages(Entity parent)
		{
			foreach (Entity child in parent.getChildEntities())
			{
				if (child.getUniqueName().getMetaclass() == "Message Link")
					yield return (Link)child;
				foreach (Link message in Messages(child))
					yield return message;
			}
		}

		private Link Message(string operation)
		{
			return Messages(m_diagram).Single(m => (m.getPropertyValue("Operation") ?? "").StartsWith(operation + "("));
		}

		/// <summary>Each message from the top of the drawing down, as BranchBlockUndoTests.Drawn gives them.</summary>
		private string[] Drawn()
		{
			return BranchBlockUndoTests.Drawn(m_diagram, false);
		}

		private static string[] Of(params string[] messages)
		{
			return Before.Concat(messages).ToArray();
		}

		/// <summary>The branched message deleted: the messages after it move up one number each, in their places.</summary>
		[Fact]
		public void Deleting_the_branched_message_keeps_the_later_messages_in_order()
		{
			Assert.Equal(Of("1.5 Take", "1.6 Add", "1.7 WriteLine", "1.8 Count", "1.9 Report"), Drawn());
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(Message("Take"))));
			Assert.Equal(Of("1.5 Add", "1.6 WriteLine").Concat(After), Drawn());
		}

		/// <summary>
		/// A second message drawn from the branched activation comes after Take, the messages after
		/// it move down; Take deleted, the second message takes over the branch at Take's number,
		/// and deleted in turn, leaves the rest as a plain delete of Take does.
		/// </summary>
		[Fact]
		public void Second_message_of_the_branched_activation_keeps_the_order_through_each_delete()
		{
			Link take = Message("Take");
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done",
				HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(take.Source), ModelAccess.QualifiedName(m_diagram) + ".Console"));
			Assert.Equal(Of("1.5 Take", "1.6 Console", "1.7 Add", "1.8 WriteLine", "1.9 Count", "1.10 Report"), Drawn());
			Link second = Messages((Entity)take.Source).Single(m => m != take);
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(take)));
			Assert.Equal(Of("1.5 Console", "1.6 Add", "1.7 WriteLine", "1.8 Count", "1.9 Report"), Drawn());
			Assert.Equal("$delete: done", HostSession.Run("$delete", Id(second)));
			Assert.Equal(Of("1.5 Add", "1.6 WriteLine").Concat(After), Drawn());
		}

		/// <summary>The branched message branched with none goes back to its place and number, drawn once.</summary>
		[Fact]
		public void Branching_with_none_puts_the_message_back_in_its_place()
		{
			Assert.Equal("$diagram.interaction.branch_with_none: done", HostSession.Run("$diagram.interaction.branch_with_none", Id(Message("Take"))));
			Assert.Equal(Of("1.5 Take", "1.6 Add", "1.7 WriteLine", "1.8 Count", "1.9 Report"), Drawn());
		}
	}
}
