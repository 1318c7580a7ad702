using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A user's method traced to a sequence diagram behind the licence check, from the start, in C# and
	/// VB.NET: Farmer.Work opens the barn, stirs the feeder, then in a for block with an if block in it
	/// asks Full, pours, fills and washes, stirs again; last it closes the barn. The first Stir is
	/// branched with Open, the message before it.
	/// </summary>
	[Collection("Start")]
	public class BranchBlockUndoTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchblock-" + Guid.NewGuid().ToString("N"));
		private ReferenceCollection m_diagram;
		private Link m_stir;

		public BranchBlockUndoTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private void Open(bool vb)
		{
			if (vb)
			{
				File.WriteAllText(Path.Combine(m_folder, "Farm.vbproj"), "<Project />");
				File.WriteAllText(Path.Combine(m_folder, "Farmer.vb"), "Namespace Farm\n" +
					"    Public Class Barn\n        Public Sub Open()\n        End Sub\n        Public Function Full() As Boolean\n            Return True\n        End Function\n" +
					"        Public Sub Pour()\n        End Sub\n        Public Sub Fill()\n        End Sub\n        Public Sub Wash()\n        End Sub\n        Public Sub Close()\n        End Sub\n    End Class\n" +
					"    Public Class Feeder\n        Public Sub Stir()\n        End Sub\n    End Class\n" +
					"    Public Class Farmer\n        Private barn As New Barn()\n        Private feeder As New Feeder()\n" +
					"        Public Sub Work(days As Integer)\n            barn.Open()\n            feeder.Stir()\n            For i As Integer = 0 To days - 1\n" +
					"                If barn.Full() Then\n                    barn.Pour()\n                    barn.Fill()\n                    barn.Wash()\n                End If\n" +
					"                feeder.Stir()\n            Next\n            barn.Close()\n        End Sub\n    End Class\nEnd Namespace\n");
			}
			else
			{
				File.WriteAllText(Path.Combine(m_folder, "Farmer.cs"), "namespace Farm\n{\n" +
					"\tpublic class Barn\n\t{\n\t\tpublic void Open() { }\n\t\tpublic bool Full() { return true; }\n\t\tpublic void Pour() { }\n\t\tpublic void Fill() { }\n\t\tpublic void Wash() { }\n\t\tpublic void Close() { }\n\t}\n" +
					"\tpublic class Feeder\n\t{\n\t\tpublic void Stir() { }\n\t}\n" +
					"\tpublic class Farmer\n\t{\n\t\tprivate Barn barn = new Barn();\n\t\tprivate Feeder feeder = new Feeder();\n" +
					"\t\tpublic void Work(int days) { barn.Open(); feeder.Stir(); for (int i = 0; i < days; i++) { if (barn.Full()) { barn.Pour(); barn.Fill(); barn.Wash(); } feeder.Stir(); } barn.Close(); }\n\t}\n}\n");
			}
			m_diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Farm.Farmer.Work", "Farmer.Work");
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Id(Stirs().First())));
			m_stir = Stirs().Single(m => ((Entity)m.Source).getObjectPropertyValue("Anchor_Activation") != null);
		}

		private IEnumerable<Link> Stirs()
		{
			return All(m_diagram).OfType<Link>().Where(m => !m.isDeleted() && (m.getPropertyValue("Operation") ?? "").StartsWith("Stir("));
		}

		private static string Id(Element e)
		{
			return e.getUniqueName().getID().ToString();
		}

		private static IEnumerable<Entity> All(Entity parent)
		{
			foreach (Entity child in parent.getChildEntities())
			{
				yield return child;
				foreach (Entity e in All(child))
					yield return e;
			}
		}

		/// <summary>
		/// The open diagram from the top down: each message as "number operation" (one without an
		/// operation by its receiver), each block as "block" where asked, after checking
		/// that nothing is drawn at the height of another and that the numbers the model keeps for
		/// the messages run on in the same order, each its own.
		/// </summary>
		internal static string[] Drawn(ReferenceCollection diagram, bool blocks)
		{
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			var drawn = All(diagram).Where(e => !e.isDeleted() && (e.getUniqueName().getMetaclass() == "Message Link" || blocks && e.getUniqueName().getMetaclass() == "Conditional Block"))
				.Select(e => new { Element = e, Shape = view.DiagramService.getDiagramElement(diagram.findReference(e.getUniqueName().getID()).getUniqueName().getID()).Shape })
				.Select(d => new { d.Element, d.Shape, Y = d.Shape is ILinkShape ? ((ILinkShape)d.Shape).SourcePoint.Y : d.Shape.DisplayBox.Top })
				.OrderBy(d => d.Y).ToArray();
			Assert.Equal(drawn.Select(d => d.Y).Distinct(), drawn.Select(d => d.Y));
			int[] kept = drawn.Where(d => d.Shape is ILinkShape).Skip(1).Select(d => Convert.ToInt32(d.Element.getPropertyValue("OrderNumber"))).ToArray();
			Assert.Equal(kept.OrderBy(n => n).Distinct(), kept);
			return drawn.Select(d => !(d.Shape is ILinkShape) ? "block" : diagram.findReference(d.Element.getUniqueName().getID()).getPropertyValue("SequenceNumber") + " " +
				(d.Element.getPropertyValue("Operation") != null ? d.Element.getPropertyValue("Operation").Split('(')[0].Trim('\'') : ((Link)d.Element).Destination.getParent().getName())).ToArray();
		}

		/// <summary>
		/// A second message drawn from the branched activation to the barn comes right after Stir, above
		/// the for block; the blocks and the messages after it move one number on, in their places.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Second_message_of_the_branched_activation_comes_before_the_blocks_after_it(bool vb)
		{
			Open(vb);
			Entity barn = ((Link)All(m_diagram).OfType<Link>().Single(m => (m.getPropertyValue("Operation") ?? "").StartsWith("Open("))).Destination.getParent();
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done",
				HostSession.Run("$diagram.interaction.tbx.create_message_link", Id(m_stir.Source), ModelAccess.QualifiedName(barn)));
			Assert.Equal(new[] { "1 Work", "1.1 Open", "1.2 Stir", "1.3 " + barn.getName(), "block", "1.4 Full", "block", "1.5 Pour", "1.6 Fill", "1.7 Wash", "1.8 Stir", "1.9 Close" },
				Drawn(m_diagram, true));
		}

		/// <summary>
		/// The branched message deleted, or branched with none, and the command undone: the open
		/// diagram draws each message back in its place with its number.
		/// </summary>
		[Theory]
		[InlineData(false, "$delete")]
		[InlineData(true, "$delete")]
		[InlineData(false, "$diagram.interaction.branch_with_none")]
		[InlineData(true, "$diagram.interaction.branch_with_none")]
		public void Undoing_a_delete_or_unbranch_of_the_branched_message_draws_it_back(bool vb, string job)
		{
			Open(vb);
			string[] branched = Drawn(m_diagram, true);
			Assert.Equal(job + ": done", HostSession.Run(job, Id(m_stir)));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.Equal(branched, Drawn(m_diagram, true));
		}
	}
}
