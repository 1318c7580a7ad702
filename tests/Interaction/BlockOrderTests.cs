/*
 * These tests write a small C# or VB.NET source into a fresh temporary folder and open it as a
 * project through HostSession. They generate a sequence diagram for one method with
 * SdrTests.Generated, sometimes run a command that draws a new message, and compare
 * BranchBlockUndoTests.Drawn's top-down listing with the expected numbers and blocks. The
 * constructor creates the folder and starts the session, and Dispose closes the project and
 * deletes the folder. All walks the diagram's element tree and is also used by other test classes
 * in this namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>Blocks of a sequence diagram generated from a user's method behind the licence check, from the start.</summary>
	[Collection("Start")]
	public class BlockOrderTests : IDisposable
	{
		/// <summary>
		/// The GUID in "N" form gives each test instance its own folder, so sources from one test
		/// never land in another's project.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "blockorder-" + Guid.NewGuid().ToString("N"));

		public BlockOrderTests()
		{
			// The folder must exist before a test writes its source into it.
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			// Deleting recursively removes the folder together with every source and project file
			// the test wrote.
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Yields elements depth-first, each parent before its descendants. A root with children A
		/// (holding A1) and B yields A, A1, B, so First finds the earliest match in that order.
		/// </summary>
		internal static IEnumerable<Entity> All(Entity parent)
		{
			foreach (Entity child in parent.getChildEntities())
			{
				yield return child;
				foreach (Entity e in All(child))
					yield return e;
			}
		}

		/// <summary>A message drawn from Order's activation, whose for block holds Price, comes after Price: 1.2.</summary>
		[Fact]
		public void Message_drawn_from_an_activation_with_a_block_comes_after_the_block_messages()
		{
			// Price is called inside the for loop, so its message is generated inside a for block
			// on Order's side.
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n\tpublic interface IPriced { int Price(); }\n" +
				"\tpublic class Item : IPriced { public int Price() { return 1; } }\n" +
				"\tpublic class Order\n\t{\n\t\tprivate Item item = new Item();\n" +
				"\t\tpublic int Total(int n) { int sum = 0; for (int i = 0; i < n; i++) { sum += item.Price(); } return sum; }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Shop.Order.Total", "Order.Total");
			// The ?? "" keeps elements without an Operation from throwing. Single fails unless
			// exactly one message starts with "Price(".
			Link price = All(diagram).OfType<Link>().Single(m => (m.getPropertyValue("Operation") ?? "").StartsWith("Price("));
			Entity activation = price.Source.getParent();
			// Run reports "<command>: done" on success. The ends of the new message are passed as
			// id strings.
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link",
				activation.getUniqueName().getID().ToString(), ((Entity)price.Destination).getParent().getUniqueName().getID().ToString()));
			// The new message has no operation, so Drawn labels it by its receiver's name. It
			// follows the block's 1.1 Price as 1.2.
			Assert.Equal(new[] { "1 Total", "block", "1.1 Price", "1.2 " + ((Entity)price.Destination).getParent().getName() }, BranchBlockUndoTests.Drawn(diagram, true));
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
			// Only one element has StatementType "if", and the message starts from that block
			// rather than from an activation.
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link",
				All(diagram).First(e => e.getPropertyValue("StatementType") == "if").getUniqueName().getID().ToString(),
				All(diagram).First(e => e.getName() == "Wharf.Dock.crane").getUniqueName().getID().ToString()));
			// The two "block" entries are the for block and the if block. The new 1.4 pushes the
			// last Lift and Drop to 1.5 and 1.6.
			Assert.Equal(new[] { "1 Unload", "1.1 Lift", "block", "block", "1.2 Drop", "1.3 Note", "1.4 Wharf.Dock.crane", "1.5 Lift", "1.6 Drop" },
				BranchBlockUndoTests.Drawn(diagram, true));
		}

		/// <summary>A switch's default label (VB.NET's Case Else) is a default block, not a case block.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Default_label_is_generated_as_a_default_block(bool vb)
		{
			if (vb)
			{
				// Only the VB case writes a project file beside the source.
				File.WriteAllText(Path.Combine(m_folder, "Demo.vbproj"), "<Project />");
				File.WriteAllText(Path.Combine(m_folder, "Calc.vb"), "Namespace Demo\n    Public Class Helper\n        Public Sub Log(v As Integer)\n        End Sub\n    End Class\n" +
					"    Public Class Calc\n        Private h As New Helper()\n        Public Sub Run(n As Integer)\n            Select Case n\n                Case 1\n" +
					"                    h.Log(1)\n                Case Else\n                    h.Log(2)\n            End Select\n        End Sub\n    End Class\nEnd Namespace\n");
			}
			else
			{
				File.WriteAllText(Path.Combine(m_folder, "Calc.cs"), "namespace Demo\n{\n\tpublic class Helper { public void Log(int v) { } }\n" +
					"\tpublic class Calc\n\t{\n\t\tprivate Helper h = new Helper();\n" +
					"\t\tpublic void Run(int n) { switch (n) { case 1: h.Log(1); break; default: h.Log(2); break; } }\n\t}\n}\n");
			}
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Demo.Calc.Run", "Calc.Run");
			// A default block has no StatementExpression, so its entry is "default " with a
			// trailing space.
			Assert.Equal(new[] { "switch n", "case 1", "default " }, All(diagram).Where(e => e.getUniqueName().getMetaclass() == "Conditional Block")
				.Select(e => e.getPropertyValue("StatementType") + " " + e.getPropertyValue("StatementExpression")));
			// The switch and case blocks are drawn above Log 1.1, and the default block is drawn
			// above Log 1.2.
			Assert.Equal(new[] { "1 Run", "block", "block", "1.1 Log", "block", "1.2 Log" }, BranchBlockUndoTests.Drawn(diagram, true));
		}
	}
}
