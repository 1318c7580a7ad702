using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramBasics.Shapes.Link;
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
	/// VB.NET: Clerk.Shift opens the drawer, counts, and in an if block closes it. Count is branched with
	/// Open, the message before it, and Open, its anchor, is deleted with the diagram open. Vet.Treat
	/// feeds or walks the dog in a switch and walks it after; the keeper's walk feeds it in turn.
	/// </summary>
	[Collection("Start")]
	public class AnchorDeleteViewTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "anchordelete-" + Guid.NewGuid().ToString("N"));

		public AnchorDeleteViewTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The open diagram's messages from the top down, each as its operation and the points its arrow runs from and to.</summary>
		private static string[] Arrows(ReferenceCollection diagram)
		{
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			return BlockOrderTests.All(diagram).Where(e => !e.isDeleted() && e.getUniqueName().getMetaclass() == "Message Link")
				.Select(e => new { Operation = e.getPropertyValue("Operation"), Shape = (ILinkShape)view.DiagramService.getDiagramElement(diagram.findReference(e.getUniqueName().getID()).getUniqueName().getID()).Shape })
				.OrderBy(m => m.Shape.SourcePoint.Y).Select(m => m.Operation + " " + m.Shape.SourcePoint + " " + m.Shape.DestinationPoint).ToArray();
		}

		/// <summary>
		/// After the delete, and after each undo, the open diagram draws every arrow from its sender's bar to
		/// its receiver's as a new start draws the same model (the first start, once both are undone).
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Open_diagram_draws_the_arrows_on_their_bars_after_the_anchor_is_deleted_and_undone(bool vb)
		{
			if (vb)
			{
				File.WriteAllText(Path.Combine(m_folder, "Till.vbproj"), "<Project />");
				File.WriteAllText(Path.Combine(m_folder, "Clerk.vb"), "Namespace Till\n    Public Class Drawer\n        Public Sub Open()\n        End Sub\n" +
					"        Public Sub Count()\n        End Sub\n        Public Sub Close()\n        End Sub\n    End Class\n" +
					"    Public Class Clerk\n        Private drawer As New Drawer()\n        Public Sub Shift(n As Integer)\n            drawer.Open()\n            drawer.Count()\n" +
					"            If n > 0 Then\n                drawer.Close()\n            End If\n        End Sub\n    End Class\nEnd Namespace\n");
			}
			else
				File.WriteAllText(Path.Combine(m_folder, "Clerk.cs"), "namespace Till\n{\n\tpublic class Drawer\n\t{\n\t\tpublic void Open() { }\n\t\tpublic void Count() { }\n\t\tpublic void Close() { }\n\t}\n" +
					"\tpublic class Clerk\n\t{\n\t\tprivate Drawer drawer = new Drawer();\n\t\tpublic void Shift(int n) { drawer.Open(); drawer.Count(); if (n > 0) drawer.Close(); }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Till.Clerk.Shift", "Clerk.Shift");
			Func<string, string> id = operation => BlockOrderTests.All(diagram).Single(e => !e.isDeleted() && (e.getPropertyValue("Operation") ?? "").StartsWith(operation)).getUniqueName().getID().ToString();
			string[] first = Arrows(diagram);
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", id("Count(")));
			string[] branched = Arrows(diagram);
			Assert.Equal("$delete: done", HostSession.Run("$delete", id("Open(")));
			string[] deleted = Arrows(diagram);
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			undo.Undo();
			Assert.Equal(branched, Arrows(diagram));
			undo.Undo();
			Assert.Equal(first, Arrows(diagram));
			HostSession.Run("$diagram.interaction.branch_with_prev", id("Count("));
			HostSession.Run("$delete", id("Open("));
			HostSession.OpenProject(m_folder);
			Assert.Equal(deleted, Arrows(ModelAccess.getInstance().Diagrams.Cast<ReferenceCollection>().Single(d => d.getName() == "Clerk.Shift")));
		}

		/// <summary>The open diagram's message labels from the top down.</summary>
		private static string[] Labels(ReferenceCollection diagram)
		{
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			return BlockOrderTests.All(diagram).Where(e => !e.isDeleted() && e.getUniqueName().getMetaclass() == "Message Link")
				.Select(e => (LinkShape)view.DiagramService.getDiagramElement(diagram.findReference(e.getUniqueName().getID()).getUniqueName().getID()).Shape)
				.OrderBy(s => s.SourcePoint.Y).Select(s => ((ITextShape)s.LabelShapes[0]).Text).ToArray();
		}

		/// <summary>
		/// Feed in case 2 branched with the message before it and Walk in case 1 deleted, the open diagram
		/// numbers the messages nested under the messages after Walk one less, as a new start does; each undo
		/// draws the numbers as they were.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Open_diagram_numbers_the_nested_messages_anew_after_a_message_before_them_is_deleted_and_undone(bool vb)
		{
			if (vb)
			{
				File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
				File.WriteAllText(Path.Combine(m_folder, "Vet.vb"), "Namespace Zoo\n    Public Class Dog\n        Public Sub Eat()\n        End Sub\n" +
					"        Public Sub Feed(a As Dog)\n            a.Eat()\n        End Sub\n    End Class\n" +
					"    Public Class Keeper\n        Public Sub Walk(d As Dog)\n            d.Eat()\n            d.Feed(d)\n        End Sub\n    End Class\n" +
					"    Public Class Vet\n        Public Sub Treat(d As Dog, k As Keeper, n As Integer)\n            d.Eat()\n            Select Case n\n" +
					"                Case 1\n                    k.Walk(d)\n                Case 2\n                    d.Feed(d)\n                Case Else\n                    d.Eat()\n" +
					"            End Select\n            k.Walk(d)\n        End Sub\n    End Class\nEnd Namespace\n");
			}
			else
				File.WriteAllText(Path.Combine(m_folder, "Vet.cs"), "namespace Zoo\n{\n\tpublic class Dog\n\t{\n\t\tpublic void Eat() { }\n\t\tpublic void Feed(Dog a) { a.Eat(); }\n\t}\n" +
					"\tpublic class Keeper\n\t{\n\t\tpublic void Walk(Dog d) { d.Eat(); d.Feed(d); }\n\t}\n" +
					"\tpublic class Vet\n\t{\n\t\tpublic void Treat(Dog d, Keeper k, int n)\n\t\t{\n\t\t\td.Eat();\n" +
					"\t\t\tswitch (n) { case 1: k.Walk(d); break; case 2: d.Feed(d); break; default: d.Eat(); break; }\n\t\t\tk.Walk(d);\n\t\t}\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Zoo.Vet.Treat", "Vet.Treat");
			Func<string, string> at = number => BlockOrderTests.All(diagram).Single(e => !e.isDeleted() && e.getUniqueName().getMetaclass() == "Message Link" &&
				diagram.findReference(e.getUniqueName().getID()).getPropertyValue("SequenceNumber") == number).getUniqueName().getID().ToString();
			string[] first = Labels(diagram);
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", at("1.3")));
			string[] branched = Labels(diagram);
			Assert.Equal("$delete: done", HostSession.Run("$delete", at("1.2")));
			string[] deleted = Labels(diagram);
			Assert.Equal(new[] { "1", "1.1", "1.2", "1.2.1", "1.3", "1.4", "1.4.1", "1.4.2", "1.4.2.1" }, deleted.Select(l => l.Split(':')[0]));
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			undo.Undo();
			Assert.Equal(branched, Labels(diagram));
			undo.Undo();
			Assert.Equal(first, Labels(diagram));
			HostSession.Run("$diagram.interaction.branch_with_prev", at("1.3"));
			HostSession.Run("$delete", at("1.2"));
			HostSession.OpenProject(m_folder);
			Assert.Equal(deleted, Labels(ModelAccess.getInstance().Diagrams.Cast<ReferenceCollection>().Single(d => d.getName() == "Vet.Treat")));
		}
	}
}
