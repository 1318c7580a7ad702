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
	/// Pier.Load traced to a sequence diagram behind the licence check: it notes the count in the
	/// book, creates the barrel b (whose constructor creates the hoop h and bends it), fills b and
	/// stacks it on the winch.
	/// </summary>
	[Collection("Start")]
	public class BranchCreationTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "branchcreate-" + Guid.NewGuid().ToString("N"));
		private ReferenceCollection m_diagram;

		public BranchCreationTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Pier.cs"), "namespace Docks\n{\n" +
				"\tpublic class Book { public void Note(int n) { } }\n" +
				"\tpublic class Hoop { public Hoop() { } public void Bend() { } }\n" +
				"\tpublic class Barrel { public Barrel(int n) { Hoop h = new Hoop(); h.Bend(); } public void Fill() { } }\n" +
				"\tpublic class Winch { public void Stack(Barrel b) { } }\n" +
				"\tpublic class Pier\n\t{\n\t\tprivate Book book = new Book();\n\t\tprivate Winch winch = new Winch();\n" +
				"\t\tpublic void Load(int count) { book.Note(count); Barrel b = new Barrel(count); b.Fill(); winch.Stack(b); }\n\t}\n}\n");
			HostSession.Start();
			m_diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Docks.Pier.Load", "Pier.Load");
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static IEnumerable<Entity> All(Entity parent)
		{
			return parent.getChildEntities().Cast<Entity>().SelectMany(e => new[] { e }.Concat(All(e)));
		}

		private Link Barrel()
		{
			return All(m_diagram).OfType<Link>().Single(m => !m.isDeleted() && m.getPropertyValue("Operation") == "Barrel(int)");
		}

		/// <summary>
		/// The open diagram: each object's name, Constructed and top, then each message from the top
		/// down as its number, operation and Creation.
		/// </summary>
		private string[] Seen()
		{
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(m_diagram.getUniqueName().getID());
			Func<Entity, IShape> shape = e => view.DiagramService.getDiagramElement(m_diagram.findReference(e.getUniqueName().getID()).getUniqueName().getID()).Shape;
			return m_diagram.getChildEntities().Cast<Entity>().Where(e => e.getUniqueName().getMetaclass() == "Object")
				.Select(o => o.getName() + " " + o.getPropertyValue("Constructed") + " " + o.getPropertyValue("Destructed") + " " + shape(o).DisplayBox.Top)
				.Concat(All(m_diagram).OfType<Link>().Where(m => !m.isDeleted() && m.getUniqueName().getMetaclass() == "Message Link")
					.OrderBy(m => ((ILinkShape)shape(m)).SourcePoint.Y)
					.Select(m => m_diagram.findReference(m.getUniqueName().getID()).getPropertyValue("SequenceNumber") + " " + m.getPropertyValue("Operation") + " " + m.getPropertyValue("Creation")))
				.ToArray();
		}

		/// <summary>
		/// The creation of b branched with the note before it, then with none: b stays created by
		/// it and h by the message b's constructor sends, drawn where they were, each message with
		/// its number; undone twice, the diagram is as generated.
		/// </summary>
		[Fact]
		public void Branched_creation_message_still_creates_its_object()
		{
			All(m_diagram).OfType<Link>().Single(m => m.getPropertyValue("Operation") == "Bend():void").setPropertyValue("Destruction", bool.TrueString);
			string[] generated = Seen();
			Assert.Contains("b True False 125", generated);
			Assert.Contains("h True True 175", generated);
			Assert.Contains("1.2 Barrel(int) True", generated);
			Assert.Contains("1.2.1 Hoop() True", generated);

			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Barrel().getUniqueName().getID().ToString()));
			Assert.NotNull(Barrel().getPropertyValue("branchingAnchorUid"));
			Assert.Equal(generated, Seen());

			Assert.Equal("$diagram.interaction.branch_with_none: done", HostSession.Run("$diagram.interaction.branch_with_none", Barrel().getUniqueName().getID().ToString()));
			Assert.Null(Barrel().getPropertyValue("branchingAnchorUid"));
			Assert.Equal(generated, Seen());

			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			undo.Undo();
			Assert.NotNull(Barrel().getPropertyValue("branchingAnchorUid"));
			Assert.Equal(generated, Seen());
			undo.Undo();
			Assert.Null(Barrel().getPropertyValue("branchingAnchorUid"));
			Assert.Equal(generated, Seen());
		}
	}
}
