using System;
using System.Collections.Generic;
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
	/// lifts and drops, then lifts again in an if block inside a for block; the Drop is branched with the
	/// Lift before it.
	/// </summary>
	[Collection("Start")]
	public class NestedBlockDrawTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "nestdraw-" + Guid.NewGuid().ToString("N"));

		public NestedBlockDrawTests()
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
		/// The branched Drop deleted, and the delete and the branch undone: the open diagram draws the
		/// if block inside the for block, as far right of it as when generated.
		/// </summary>
		[Fact]
		public void Nested_block_stays_inside_its_block_after_a_branched_message_is_deleted_and_undone()
		{
			File.WriteAllText(Path.Combine(m_folder, "Dock.cs"), "namespace Wharf\n{\n\tpublic class Crane\n\t{\n\t\tpublic void Lift() { }\n\t\tpublic void Drop() { }\n\t}\n" +
				"\tpublic class Dock\n\t{\n\t\tprivate Crane crane = new Crane();\n" +
				"\t\tpublic void Unload(int count) { crane.Lift(); crane.Drop(); for (int i = 0; i < count; i++) { if (i > 0) { crane.Lift(); } } }\n\t}\n}\n");
			ReferenceCollection diagram = SdrTests.Generated(HostSession.OpenProject(m_folder).getName() + ".Wharf.Dock.Unload", "Dock.Unload");
			int generated = Indent(diagram);
			Assert.True(generated > 0);
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", Drop(diagram)));
			Assert.Equal("$delete: done", HostSession.Run("$delete", Drop(diagram)));
			Assert.Equal(generated, Indent(diagram));
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			undo.Undo();
			undo.Undo();
			Assert.Equal(generated, Indent(diagram));
		}

		/// <summary>How far right of the for block the open diagram draws the if block.</summary>
		private static int Indent(ReferenceCollection diagram)
		{
			IDiagramService view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID()).DiagramService;
			Func<string, int> x = type => view.getDiagramElement(diagram.findReference(All(diagram)
				.Single(e => !e.isDeleted() && e.getPropertyValue("StatementType") == type).getUniqueName().getID()).getUniqueName().getID()).Shape.DisplayBox.X;
			return x("if") - x("for");
		}

		/// <summary>The id of the diagram's Drop message, the branched one once there is one.</summary>
		private static string Drop(ReferenceCollection diagram)
		{
			return All(diagram).OfType<Link>().Where(m => !m.isDeleted() && (m.getPropertyValue("Operation") ?? "").StartsWith("Drop("))
				.OrderBy(m => ((Entity)m.Source).getObjectPropertyValue("Anchor_Activation") != null).Last().getUniqueName().getID().ToString();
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
	}
}
