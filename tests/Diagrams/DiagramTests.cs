using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.InternalAPI.Util.Undo;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>The diagram framework's jobs on a class diagram of a fresh project, through its actions.</summary>
	[Collection("Start")]
	public class DiagramTests
	{
		private readonly ReferenceCollection m_diagram;
		private readonly IDiagramView m_view;

		public DiagramTests()
		{
			if (DiagramRegistry.Find(DiagramRegistry.Viewmaps, "Note", "Class Diagram", null) == null)
				new DiagramBasicsModule().OnLoad();
			if (ActionsAccess.ActionRegistry == null)
				new Elrevia.Together.Actions.ActionManager();
			Entity project = ModelAccess.getInstance().CreateProject("Diagrams" + Guid.NewGuid().ToString("N"), "csharp", System.IO.Path.GetTempPath());
			m_diagram = project.createChildReferenceCollection("Class Diagram", null);
			m_view = DiagramManagerAccess.Manager.openDiagram(m_diagram.getUniqueName().getID());
		}

		private IDiagramElement Run(string actionId, Rectangle bounds, Hashtable parameters)
		{
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			context.SetParameter("$bounds", bounds);
			if (parameters != null)
				foreach (DictionaryEntry p in parameters)
					context.SetParameter((string)p.Key, p.Value);
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction(actionId), context));
			IDiagramElement created = null;
			foreach (IDiagramElement e in ((DiagramService)m_view.DiagramService).AllElements)
				created = e;
			return created;
		}

		[Fact]
		public void NoteIsCreatedDrawnAndEditedInPlace()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			Assert.IsType<NoteShape>(note.Shape);
			Assert.Equal(new Rectangle(20, 20, 120, 60), note.Shape.DisplayBox);
			using (Bitmap png = ((DiagramView)m_view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(20, 40).ToArgb());

			IShapeInplace inplace = note.Shape.BaseShapeInplace;
			inplace.Reference = note.ElementReference;
			inplace.OnEditFinished("to do");
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.update();
			Assert.Equal("to do", note.getEntityProperty("$note_text"));
		}

		[Fact]
		public void DependencyLinkJoinsObjectAndNote()
		{
			IDiagramElement obj = Run("$create_object", new Rectangle(220, 40, 100, 50), null);
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			Hashtable ends = new Hashtable();
			ends["Source"] = obj.ElementReference;
			ends["Destination"] = note.ElementReference;
			IDiagramElement link = Run("$create_dependency_link", Rectangle.Empty, ends);
			Assert.Equal("Dependency Link", link.Metaclass);
			Assert.Same(obj.Shape, ((ILinkShape)link.Shape).SourceShape);
			Assert.Same(note.Shape, ((ILinkShape)link.Shape).DestinationShape);
		}

		[Fact]
		public void UndoTakesTheNoteOffTheDiagram()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			UndoContext.CreateContextForDiagram(m_diagram).Undo();
			Assert.Null(m_view.DiagramService.getDiagramElement(note.EntityId));
			Assert.True(note.ElementEntity.isDeleted());
		}

		[Fact]
		public void ShortcutIsPastedAndDeletedFromView()
		{
			IDiagramElement original = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			ModelAccess.getInstance().getModelClipboard().Copy(new ArrayList { original.ElementEntity });
			ReferenceCollection other = m_diagram.getEntity().createChildReferenceCollection("Class Diagram", null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(other.getUniqueName().getID());
			ActionContext paste = new ActionContext(ActionUseArea.CANVAS, other);
			paste.Diagram = other;
			paste.SetParameter("$bounds", new Rectangle(50, 60, 0, 0));
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$paste_shortcut"), paste));
			Reference shortcut = other.findReference(original.ElementEntity.getUniqueName().getID());
			IDiagramElement note = view.DiagramService.getDiagramElement(shortcut.getUniqueName().getID());
			Assert.Equal(new Point(50, 60), note.Shape.DisplayBox.Location);

			ActionContext context = new ActionContext(ActionUseArea.CANVAS, note.ElementReference);
			context.Diagram = other;
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$delete_from_view"), context));
			Assert.Null(view.DiagramService.getDiagramElement(note.EntityId));
			Assert.False(note.ElementEntity.isDeleted());
		}

		[Fact]
		public void ResizeHandleDragsTheCorner()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			SEResizeHandle handle = new SEResizeHandle((INodeShape)note.Shape, RelativeLocator.SE);
			handle.DiagramView = m_view;
			handle.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, 140, 80, 0));
			handle.MouseDrag(new MouseEventArgs(MouseButtons.Left, 1, 180, 130, 0));
			handle.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, 180, 130, 0));
			Assert.Equal(new Rectangle(20, 20, 160, 110), note.Shape.DisplayBox);
		}

		[Fact]
		public void SelectAllTakesEveryNode()
		{
			Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			Run("$create_object", new Rectangle(220, 20, 100, 50), null);
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$select_all"), context);
			Assert.Equal(2, m_view.DiagramService.DiagramSelection.SelectedCount);
		}

		[Fact]
		public void LayoutActionPlacesNodesThroughTheEngine()
		{
			Elrevia.Stubs.Host.HostSession.Start();
			IDiagramElement[] nodes = new IDiagramElement[3];
			for (int i = 0; i < nodes.Length; i++)
				nodes[i] = Run(i == 0 ? "$create_object" : "$create_note", new Rectangle(20, 20, 120, 60), null);
			Hashtable ends = new Hashtable();
			ends["Source"] = nodes[0].ElementReference;
			ends["Destination"] = nodes[1].ElementReference;
			IDiagramElement link = Run("$create_dependency_link", Rectangle.Empty, ends);
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$do_full_layout"), context);
			for (int i = 0; i < nodes.Length; i++)
			{
				Rectangle r = nodes[i].Shape.DisplayBox;
				Assert.Equal(r.X + "," + r.Y + "," + r.Width + "," + r.Height, nodes[i].getReferenceProperty("bounds"));
				for (int j = i + 1; j < nodes.Length; j++)
					Assert.False(r.IntersectsWith(nodes[j].Shape.DisplayBox));
			}
			ILinkShape shape = (ILinkShape)link.Shape;
			Assert.True(nodes[0].Shape.DisplayBox.Contains(shape.getPointAt(0)) || ((INodeShape)nodes[0].Shape).LinkAttachBox.Contains(shape.getPointAt(0)));
			Assert.NotNull(link.getReferenceProperty("LinkPoints"));
		}

		[Fact]
		public void ZoomActionsScaleTheActiveView()
		{
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$zoom_in"), context);
			Assert.True(m_view.ZoomFactor > 1);
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$to_actual_size"), context);
			Assert.Equal(1f, m_view.ZoomFactor);
		}
	}
}
