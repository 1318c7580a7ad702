using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.InternalAPI.Util.Undo;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramBasics.Tool
{
	/// <summary>
	/// Base tool for drag-and-drop elements of the model. 
	/// Span and became the implemented of methods to drag-and-drop.
	/// By the way can change this into the diagram (explain variable).
	/// </summary>
	public class BaseDndTool : BaseTool
	{
		#region Constructors
		public BaseDndTool() : base()
		{
		}
		#endregion

		#region Fields
		private IDiagramNode futureParent = null;
		private Element[] draggedElements;

		#endregion

		#region Overrides
		/// <summary>
		/// Method for transfer data in tool (in this case, transerfer elements).
		/// Be executive in onActivateTool.
		/// Implementation of setData from Elrevia.Together.InternalAPI.Diagram.Tool.IDiagramTool inteface
		/// </summary>
		public override void setData(object[] data)
		{
			// expect array of drag elements.
			draggedElements = (Element[]) data[0];
		}

		/// <summary>
		/// Change effects to drag-and-drop.
		/// The ability to "COPY", "MOVE" or "PASTE SHORTCUT".
		/// Implementation of dragOver from Elrevia.Together.InternalAPI.Diagram.Tool.IDiagramTool inteface
		/// </summary>
		public override void DragOver(DragEventArgs evt)
		{
			base.DragOver(evt);
			// Stays None unless a parent accepting one of the allowed effects is found, which
			// refuses the drop.
			DragDropEffects dragEffect = 0;
			findAndHighlightParentNode(evt.X, evt.Y, evt.AllowedEffect, evt.KeyState, ref dragEffect);
			evt.Effect = dragEffect;
		}

		/// <summary>
		/// Approve drop elements on diagram's window. 
		/// Implementation of dragDrop from Elrevia.Together.InternalAPI.Diagram.Tool.IDiagramTool inteface
		/// </summary>
		public override void DragDrop(DragEventArgs evt)
		{
			base.DragDrop(evt);
			DiagramView.Cursor = Cursors.Default;
			if(FutureParent != null) 
			{
				Entity template = ModelAccess.getInstance().createEntityTemplate();
				// Location is the drop point and ParentReference is the target element, passed to
				// the copy, move or shortcut operation.
				template.setObjectPropertyValue("Location", new Point(evt.X, evt.Y));
				template.setObjectPropertyValue("ParentReference", FutureParent.ElementReference);
				// The effect set during DragOver chooses the operation; any other effect leaves
				// the model unchanged.
				if (evt.Effect == DragDropEffects.Copy)
				{
					UndoUtils.CopyElements(draggedElements, FutureParent.ElementEntity, template);
					HighlightUtil.removeHighlidht(DiagramView, futureParent);
				}
				else if (evt.Effect == DragDropEffects.Move) 
				{
					UndoUtils.MoveElements(draggedElements, FutureParent.ElementEntity, template);
					HighlightUtil.removeHighlidht(DiagramView, futureParent);
				}
				else if (evt.Effect == DragDropEffects.Link)
				{
					UndoUtils.PasteShortcuts(draggedElements, FutureParent.ElementEntity, template);
					HighlightUtil.removeHighlidht(DiagramView, futureParent);
				}
			} // if
		}

		public override void DragEnter(DragEventArgs evt)
		{
			base.DragEnter(evt);
		}
		public override void DragLeave(EventArgs evt) 
		{
			base.DragLeave(evt);
		}
		#endregion

		#region DnD Operations methods
		protected virtual void findAndHighlightParentNode(int x, int y, DragDropEffects allowedEffects, int keyState, ref DragDropEffects dragEffect) 
		{
			try 
			{
				IDiagramNode tempDiagramNode = findSuitableParentNode(x, y, allowedEffects, keyState, ref dragEffect);
				HighlightUtil.highlightNode(DiagramView, tempDiagramNode, ref futureParent);
			}
			catch (Exception e)
			{
				;
			} // try-catch
		}
		
		/// <summary>
		/// To select the suitable node for dragging.
		/// </summary>
		/// <returns>Suitable diagram's node for dragging.</returns>
		/// <param name="keyState">Current button states of modifier keys.</param>
		/// <param name="allowedEffects">Allowed drag-and-drop effect.</param>
		/// <param name="dragEffect">Drag-and-drop effect.</param>
		protected virtual IDiagramNode findSuitableParentNode(int x, int y, DragDropEffects allowedEffects, int keyState, ref DragDropEffects dragEffect) 
		{
			IDiagramNode tempDiagramNode = null;
			
			dragEffect = DragDropEffects.None;
			tempDiagramNode = DiagramService.findElement(x, y, false) as IDiagramNode;
			if (tempDiagramNode == null)
				tempDiagramNode = DiagramService.RootDiagramNode;

			ICopyHelper checker = ModelAccess.getInstance().getCopyHelper();
			// Walks outward through containers; a cast to IDiagramNode fails, and the search with
			// it, if a container is not a node.
			for (; tempDiagramNode != null; tempDiagramNode = (IDiagramNode)tempDiagramNode.ContainerHolder) 
			{
				Entity source = tempDiagramNode.ElementEntity;
				if (source == null) 
					break;

				// KeyState bit 8 is Ctrl and allowed effect 1 is Copy; the Ctrl branch is taken
				// first, so Ctrl+Shift copies.
				if ((keyState & 8) == 8 && ((int)allowedEffects & 1) == 1) 
				{
					// means ctrl (8) button pressed and "copy allowed".
					if (!checker.CanCopyTo(draggedElements, source, null)) 
						continue;
					
					dragEffect = DragDropEffects.Copy;
					break;
				} 
				else if ((keyState & 4) == 4 && ((int) allowedEffects &  2) == 2) 
				{
					// means shift (4) button pressed and "move allowed".
					bool result = true;
					for (int i=0; i<draggedElements.Length; i++) 
					{
						Entity elemsParent = ModelSearchHelper.GetEntity(draggedElements[i]).getParent();
						// Moving elements into the parent they already have is refused, so the
						// search goes on to outer containers.
						if (elemsParent == source) 
						{
							result = false;
							break;
						} // if
					} // for i
					
					if (!result || !checker.CanMoveTo(draggedElements, source, null)) 
						continue;
					

					dragEffect = DragDropEffects.Move;
					break;					
				} 
				else if (((int) allowedEffects & 4) == 4) // Link
				{
					if (!checker.CanPasteShortcut(draggedElements, source, null))
						continue;

					dragEffect = DragDropEffects.Link;
					break;
				} // ifs and forif
				
			} // for (tempDiagramNode != null)

			// Null when no container accepts the drop; dragEffect is then None.
			return tempDiagramNode;
		}

		public override void deactivate()
		{
			base.deactivate();
			if (FutureParent != null)
			{
				HighlightUtil.removeHighlidht(DiagramView, FutureParent);
			}
		}
		#endregion		

		#region Properties
		/// <summary>
		/// Keep parent diagram node to be move.
		/// </summary>
		protected IDiagramNode FutureParent 
		{
			get 
			{
				return futureParent;
			}
			set 
			{
				futureParent = value;
			}
		}
		protected Element[] DraggedElements 
		{
			set 
			{
				draggedElements = value;
			}
			get 
			{
				return draggedElements;
			}
		}
		#endregion
	}
}
