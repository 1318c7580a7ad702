/*
 * Opens a fresh project in its own folder, makes a class diagram on it and opens a view that every
 * test works on. The framework is driven through registered actions run as undoable actions. Run
 * places a node or link from bounds and optional parameters and returns the last element the view
 * lists. RunOn runs an action on an element's reference, or on the diagram when the subject is
 * null. ObjectNoteAndLink builds an object, a second node and a link from the object to it. The
 * tests then check shapes, rendered pixels, properties written back to references, undo,
 * selection, layout, zoom and dialogs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Actions.Utils;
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
	/// <summary>The diagram framework's jobs on a class diagram of a fresh project opened by the start, through its actions.</summary>
	[Collection("Start")]
	public class DiagramTests : IDisposable
	{
		private readonly string m_folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "diagrams-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;
		private readonly ReferenceCollection m_diagram;
		/// <summary>
		/// Run reads created elements from this view, so it must stay open for the whole test.
		/// </summary>
		private readonly IDiagramView m_view;

		public DiagramTests()
		{
			System.IO.Directory.CreateDirectory(m_folder);
			System.IO.File.WriteAllText(System.IO.Path.Combine(m_folder, System.IO.Path.GetFileName(m_folder) + ".csproj"), "<Project />");
			Elrevia.Stubs.Host.HostSession.Start();
			m_project = Elrevia.Stubs.Host.HostSession.OpenProject(m_folder);
			m_diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			m_view = DiagramManagerAccess.Manager.openDiagram(m_diagram.getUniqueName().getID());
		}

		public void Dispose()
		{
			Elrevia.Stubs.Host.HostSession.CloseProject();
			System.IO.Directory.Delete(m_folder, true);
		}

		private IDiagramElement Run(string actionId, Rectangle bounds, Hashtable parameters)
		{
			// The context targets the diagram's canvas. Its $bounds parameter gives the new
			// element's place and size, and the other parameters are copied in as given.
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			context.SetParameter("$bounds", bounds);
			if (parameters != null)
				foreach (DictionaryEntry p in parameters)
					context.SetParameter((string)p.Key, p.Value);
			// The action runs as undoable, which lets UndoTakesTheNoteOffTheDiagram undo what Run
			// made.
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction(actionId), context));
			// The created element is taken as the last one the view lists, so Run relies on the
			// newest element being last. If the view lists nothing, it returns null.
			IDiagramElement created = null;
			foreach (IDiagramElement e in ((DiagramService)m_view.DiagramService).AllElements)
				created = e;
			return created;
		}

		private bool RunOn(string actionId, IDiagramElement subject, ActionUseArea area)
		{
			// A null subject makes the diagram itself the context's element. Otherwise the
			// element's reference on the diagram is used.
			ActionContext context = new ActionContext(area, subject == null ? (Element)m_diagram : subject.ElementReference);
			context.Diagram = m_diagram;
			return ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction(actionId), context);
		}

		private IDiagramElement[] ObjectNoteAndLink(string linkAction, string destination = "$create_note")
		{
			// The object spans x 220 to 320 and y 40 to 90. The second node spans x 20 to 140 and
			// y 20 to 80, so the gap between them runs from x 140 to 220.
			IDiagramElement obj = Run("$create_object", new Rectangle(220, 40, 100, 50), null);
			IDiagramElement note = Run(destination, new Rectangle(20, 20, 120, 60), null);
			Hashtable ends = new Hashtable();
			ends["Source"] = obj.ElementReference;
			ends["Destination"] = note.ElementReference;
			// The link is made from the object to the second node, and Run then returns it as the
			// last element.
			return new IDiagramElement[] { obj, note, Run(linkAction, Rectangle.Empty, ends) };
		}

		[Fact]
		public void NoteIsCreatedDrawnAndEditedInPlace()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			Assert.IsType<NoteShape>(note.Shape);
			Assert.Equal(new Rectangle(20, 20, 120, 60), note.Shape.DisplayBox);
			// Pixel (20,40) lies on the note's left edge, inside its y range of 20 to 80, so it
			// must not be white.
			using (Bitmap png = ((DiagramView)m_view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(20, 40).ToArgb());

			// The in-place editor is bound to the note's reference and told that editing finished
			// with the new text. The update runs before the property is read back.
			IShapeInplace inplace = note.Shape.BaseShapeInplace;
			inplace.Reference = note.ElementReference;
			inplace.OnEditFinished("to do");
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.update();
			Assert.Equal("to do", note.getEntityProperty("$note_text"));
		}

		[Fact]
		public void DependencyLinkJoinsObjectAndNoteAndIsDrawnBetweenThem()
		{
			IDiagramElement[] e = ObjectNoteAndLink("$create_dependency_link");
			ILinkShape shape = (ILinkShape)e[2].Shape;
			Assert.Equal("Dependency Link", e[2].Metaclass);
			Assert.Same(e[0].Shape, shape.SourceShape);
			Assert.Same(e[1].Shape, shape.DestinationShape);
			// The link starts at x 220, the object's left edge, at a y within the object's 40 to
			// 90. It ends at x 140, the note's right edge.
			Assert.Equal(new Point(220, 61), shape.getPointAt(0));
			Assert.Equal(140, shape.getPointAt(shape.pointCount() - 1).X);
			using (Bitmap png = ((DiagramView)m_view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(180, 57).ToArgb());
		}

		[Fact]
		public void RoutingGoesThroughTheEngine()
		{
			IDiagramElement[] e = ObjectNoteAndLink("$create_dependency_link");
			((ILinkShape)e[2].Shape).insertPointAt(new Point(500, 500), 1);
			m_view.DiagramService.DiagramSelection.setSelection(e[0]);
			RunOn("$do_route_all_links", e[0], ActionUseArea.CANVAS);
			Assert.DoesNotContain(new Point(500, 500), ((ILinkShape)e[2].Shape).PointList.Cast<Point>());
			Assert.NotNull(e[2].getReferenceProperty("LinkPoints"));
		}

		[Fact]
		public void LinkTypeIsSetOnAnAssociation()
		{
			IDiagramElement link = ObjectNoteAndLink("$create_association_link", "$create_object")[2];
			Assert.True(RunOn("$link_type.composition", link, ActionUseArea.CANVAS));
			// The composition link type is stored as aggregationByValue in the link's @link
			// property.
			Assert.Equal("aggregationByValue", link.ElementEntity.getPropertyValue("@link"));
		}

		[Fact]
		public void HiddenNoteIsShownAgainFromTheDialog()
		{
			IDiagramElement note = ObjectNoteAndLink("$create_dependency_link")[1];
			RunOn("$hide", note, ActionUseArea.CANVAS);
			Assert.False(note.Shape.Visible);
			// The timer fires every 50 ms while the modal dialog below runs its message loop. When
			// it finds ShowHiddenDialog, it stops, clears the dialog's list box and closes the
			// dialog with OK.
			Timer answer = new Timer { Interval = 50 };
			answer.Tick += (sender, args) =>
			{
				// The loop walks a copy of OpenForms, because setting DialogResult closes a form
				// while the loop is still running.
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.GetType().Name == "ShowHiddenDialog")
					{
						answer.Stop();
						Controls<ListBox>(form).Items.Clear();
						form.DialogResult = DialogResult.OK;
					}
			};
			answer.Start();
			// The dialog is modal and blocks here, so the timer must be started before this call.
			RunOn("$show_hide", null, ActionUseArea.CANVAS);
			Elrevia.Together.InternalAPI.Diagram.DiagramManager.Instance.update();
			Assert.True(note.Shape.Visible);
		}

		/// <summary>
		/// Searches depth-first through nested controls and returns the first control of type T, or
		/// null if there is none.
		/// </summary>
		private static T Controls<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T ?? Controls<T>(c);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void FitToWindowAndOptimiseSizes()
		{
			// The note reaches x 700 and y 500, while the viewport is only 350 by 250.
			IDiagramElement note = Run("$create_note", new Rectangle(400, 300, 300, 200), null);
			((DiagramView)m_view).Viewport = new Size(350, 250);
			RunOn("$fit_in_window", null, ActionUseArea.CANVAS);
			// Fitting must bring the note's right edge at 700 within the 350 wide viewport, which
			// means a zoom of at most 0.5.
			Assert.True(m_view.ZoomFactor * 700 <= 350);
			RunOn("$optimize_all_size", null, ActionUseArea.CANVAS);
			Size size = ((INodeShape)note.Shape).Size;
			// Optimising sets the preferred size but keeps the location 400,300. The reference's
			// bounds property must then read x,y,width,height.
			Assert.Equal(((INodeShape)note.Shape).getPreferredSize(), size);
			Assert.Equal("400,300," + size.Width + "," + size.Height, note.getReferenceProperty("bounds"));
		}

		[Fact]
		public void RenameOpensTheInplaceEditorOnTheElement()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			note.ElementEntity.setPropertyValue("$note_text", "to do");
			// The existing editor is disposed first, so the editor read below is the one the
			// rename opened.
			InplaceEditorManager.Instance.DisposeInplaceEditor(m_diagram.getUniqueName().getID());
			// The rename runs in the Diagram use area, not on the canvas.
			Assert.True(RunOn("$rename_element", note, ActionUseArea.Diagram));
			Assert.Equal("to do", InplaceEditorManager.Instance.GetInplaceEditor(m_diagram.getUniqueName().getID()).Value);
		}

		/// <summary>The colours are design properties of a node on a diagram: the inspector offers them there, not on the element itself.</summary>
		[Fact]
		public void ColoursAreOfferedForAStateOnItsDiagramOnly()
		{
			string d = ModelAccess.QualifiedName(m_project.createChildReferenceCollection("State Diagram", null));
			Elrevia.Stubs.Host.HostSession.Run("$create_state", d);
			Element state = ModelAccess.getInstance().FindByName(d + ".State1");
			ReferenceCollection diagram;
			// Subject gives back the state's reference on the diagram, which the next check
			// expects.
			Element shown = Elrevia.Stubs.Host.HostSession.Subject(d + ".State1", out diagram);
			Func<Element, bool> coloured = e => Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess.PropertyManager.GetProperties(e)
				.Cast<Elrevia.Together.OpenAPI3.Inspector.Basics.InspectorProperty>().Any(p => p.PropertyName == "foreground_color");
			// The reference must offer foreground_color, while the model element itself must not.
			Assert.True(shown is Reference && coloured(shown));
			Assert.False(coloured(state));
		}

		[Fact]
		public void AddNewDiagramOffersNoKindWhileTheLicenceRefuses()
		{
			// The dialog lists no diagram kinds, yet the statechart action applied straight from
			// the browser still makes a State Diagram.
			Assert.Empty(new AddNewDiagramDlg(m_diagram, false, m_project).Choices.Items);
			ActionContext context = new ActionContext(ActionUseArea.Browser, m_project);
			Assert.True(ActionsAccess.ActionRegistry.GetAction("$create_statechart_diagram").Apply(context));
			Assert.Contains(m_project.getChildEntities().Cast<Element>(), e => e.getUniqueName().getMetaclass() == "State Diagram");
		}

		[Fact]
		public void UndoTakesTheNoteOffTheDiagram()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			UndoContext.CreateContextForDiagram(m_diagram).Undo();
			Assert.Null(m_view.DiagramService.getDiagramElement(note.EntityId));
			// Undo takes the element off the view and also deletes the note's entity.
			Assert.True(note.ElementEntity.isDeleted());
		}

		[Fact]
		public void ShortcutIsPastedAndDeletedFromView()
		{
			IDiagramElement original = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			// The note is copied to the clipboard. The second diagram is made in the same entity
			// that holds m_diagram.
			ModelAccess.getInstance().getModelClipboard().Copy(new ArrayList { original.ElementEntity });
			ReferenceCollection other = m_diagram.getEntity().createChildReferenceCollection("Class Diagram", null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(other.getUniqueName().getID());
			ActionContext paste = new ActionContext(ActionUseArea.CANVAS, other);
			paste.Diagram = other;
			// The zero size bounds give only the paste point, 50,60, which becomes the shortcut's
			// location.
			paste.SetParameter("$bounds", new Rectangle(50, 60, 0, 0));
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$paste_shortcut"), paste));
			// The shortcut is found on the other diagram by the original note's ID.
			Reference shortcut = other.findReference(original.ElementEntity.getUniqueName().getID());
			IDiagramElement note = view.DiagramService.getDiagramElement(shortcut.getUniqueName().getID());
			Assert.Equal(new Point(50, 60), note.Shape.DisplayBox.Location);

			ActionContext context = new ActionContext(ActionUseArea.CANVAS, note.ElementReference);
			context.Diagram = other;
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$delete_from_view"), context));
			Assert.Null(view.DiagramService.getDiagramElement(note.EntityId));
			// Deleting from the view removes the diagram element but leaves the note's entity in
			// the model.
			Assert.False(note.ElementEntity.isDeleted());
		}

		[Fact]
		public void ResizeHandleDragsTheCorner()
		{
			IDiagramElement note = Run("$create_note", new Rectangle(20, 20, 120, 60), null);
			// The handle is dragged from the note's corner at 140,80 to 180,130. That adds 40 to
			// the width and 50 to the height, giving 160 by 110.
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
			// The diagram holds two nodes and no link, so selecting all gives a count of 2.
			Assert.Equal(2, m_view.DiagramService.DiagramSelection.SelectedCount);
		}

		[Fact]
		public void LayoutActionPlacesNodesThroughTheEngine()
		{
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
				// After layout, each bounds property matches the shape's box and no two boxes
				// intersect.
				Assert.Equal(r.X + "," + r.Y + "," + r.Width + "," + r.Height, nodes[i].getReferenceProperty("bounds"));
				for (int j = i + 1; j < nodes.Length; j++)
					Assert.False(r.IntersectsWith(nodes[j].Shape.DisplayBox));
			}
			ILinkShape shape = (ILinkShape)link.Shape;
			// The link's first point must lie in the object's display box or in its link attach
			// box.
			Assert.True(nodes[0].Shape.DisplayBox.Contains(shape.getPointAt(0)) || ((INodeShape)nodes[0].Shape).LinkAttachBox.Contains(shape.getPointAt(0)));
			Assert.NotNull(link.getReferenceProperty("LinkPoints"));
		}

		[Fact]
		public void ZoomActionsScaleTheActiveView()
		{
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, m_diagram);
			context.Diagram = m_diagram;
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$zoom_in"), context);
			// Zooming in raises the factor above 1, and actual size sets it back to exactly 1.
			Assert.True(m_view.ZoomFactor > 1);
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$to_actual_size"), context);
			Assert.Equal(1f, m_view.ZoomFactor);
		}
	}
}
