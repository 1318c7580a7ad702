/*
 * Drags the selected diagram elements, showing XOR outlines while the pointer moves and picking a
 * new parent node under the pointer on drop. setData records the dragged elements, the display
 * boxes used as outlines, and the first element's container as CurrentParent.
 * findAndHighlightParentNode keeps FutureParent set to the nearest node that canCreateNode
 * accepts. isDoCutAndPaste reports true when FutureParent differs from CurrentParent;
 * cutAndPasteElements then reparents the nodes through the model copy helper, while moveElements
 * only shifts the shapes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.InternalAPI.Util.Undo;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Undo;
using ResourcesAccess = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Tool
{
	public class NodeDragTool : BaseDragTool
	{
		public NodeDragTool() : base("Move_Node")
		{
		}

		/// <summary>
		/// Undoable command that shifts every movable shape in the given collection by one fixed
		/// delta, recorded against the undo context of the given diagram.
		/// </summary>
		class MoveElementsCommand : IUndoableCommand
		{
			public MoveElementsCommand(ReferenceCollection diagram, ICollection selectedElements, Point deltaLoc)
			{
				this.selectedElements = selectedElements;
				this.deltaLoc = deltaLoc;
				this.description = ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.Move.Text");
				undoContext = new IUndoContext[1] { UndoContext.CreateContextForDiagram(diagram) };
			}

			public string Description
			{
				get
				{
					return description;
				}
			}

			public IUndoContext[] GetUndoContexts()
			{
				return undoContext;
			}


			public void Execute()
			{
				// Like moveElements, this skips shapes that are not Movable.
				foreach (IDiagramElement diagElem in this.selectedElements)
				{
					IShape shape = diagElem.Shape;
					if (shape.Movable)
					{
						shape.moveBy(this.deltaLoc);
					}
				}
			}

			private ICollection selectedElements;
			private Point deltaLoc;
			private string description;
			/// <summary>
			/// Each command keeps its own undo context, so a later command does not affect an
			/// earlier one that is still held.
			/// </summary>
			private IUndoContext[] undoContext;

		};

		public override void setData(object[] data)
		{
			// Both lists are rebuilt on each call, so nothing from an earlier drag remains. Only
			// node elements with a node shape get an outline, so badRects does not line up index
			// for index with Elements.
			badRects = new ArrayList();
			Elements = new ArrayList();
			if (data[0] is ICollection)
			{
				IEnumerator eltEnum = ((IEnumerable)(ICollection)data[0]).GetEnumerator();
				while (eltEnum.MoveNext())
				{
					IDiagramElement diagElem = eltEnum.Current as IDiagramElement;
					Elements.Add(diagElem);
					if (diagElem is IDiagramNode)
					{
						INodeShape nodeShape = diagElem.Shape as INodeShape;
						if (nodeShape != null)
						{
							badRects.Add(nodeShape.DisplayBox);
						}
					}
				}

				// The first element's container is used as the origin for the whole selection.
				if (Elements.Count > 0)
				{
					IDiagramElement refElem = Elements[0] as IDiagramElement;
					this.CurrentParent = refElem.ContainerHolder;
				}
			}
			else
			{
				// A single element gets an outline, is added to Elements and its container is
				// taken as the drag origin.
				if (data[0] is IDiagramElement)
				{
					IDiagramElement singleElem = (IDiagramElement)data[0];
					Elements.Add(singleElem);
					badRects.Add(singleElem.Shape.DisplayBox);
					this.CurrentParent = singleElem.ContainerHolder;
				}
			}
		}

		protected override Point adjustPoint(int x, int y)
		{
			if (DiagramService.SnapToGrid)
			{
				// Snapping is done relative to the pick-up offset and the offset is added back.
				// For example, with pickUpPoint (3,4) and a pointer at (27,38), the point (24,34)
				// is snapped; if the grid returns (20,30), the result is (23,34).
				Point p = DiagramService.getNearestGridPoint(x - this.pickUpPoint.X, y - this.pickUpPoint.Y);
				return new Point(p.X + this.pickUpPoint.X, p.Y + this.pickUpPoint.Y);
			}

			return base.adjustPoint(x, y);
		}

		protected override void findAndHighlightParentNode(int x, int y)
		{
			try
			{
				IDiagramNode node = findParentNode(x, y);
				//should not become parent of itself
				if (node != null && node.EntityId == CurrentParent.EntityId)
				{
					HighlightUtil.removeHighlidht(DiagramView, FutureParent);
					FutureParent = null;
					DiagramView.Cursor = Cursors.SizeAll;
				}
				else
				{
					HighlightUtil.highlightNode(DiagramView, node, ref fFutureParent);
				}
			}
			catch (Exception)
			{
			}
		}

		IDiagramNode findParentNode(int x, int y)
		{
			//it may happen that current location has no content in this case find first parent
			IDiagramNode parent = null;
			// Starts at the element under the point, or the root node over empty space, and walks
			// up the containers until canCreateNode accepts one. It returns null if no ancestor is
			// accepted.
			parent = DiagramService.findElement(x, y, false) as IDiagramNode;
			if (parent == null)
			{
				parent = DiagramService.RootDiagramNode;
			}

			while (parent != null && !canCreateNode(parent.ElementEntity))
			{
				parent = parent.ContainerHolder as IDiagramNode;
			}

			return parent;
		}

		protected virtual bool canCreateNode(Entity parent)
		{
			// The current parent is always accepted. A node that is itself being dragged is
			// refused. Any other node is accepted only if CanMoveTo, called with no template,
			// allows every dragged element, and the check stops at the first refusal.
			int entityID = parent.getUniqueName().getID();
			//allow Diagram
			if (entityID == CurrentParent.EntityId)
			{
				return true;
			}

			// Model Element?
			IEnumerator eltEnum = Elements.GetEnumerator();
			while (eltEnum.MoveNext())
			{
				IDiagramElement diag = (IDiagramElement)eltEnum.Current;
				if (entityID == diag.EntityId)
				{
					return false;
				}
			}

			bool canMoveTo = true;
			System.Collections.IEnumerator iter = Elements.GetEnumerator();
			while (iter.MoveNext())
			{
				IDiagramElement diagElement = (IDiagramElement)iter.Current;
				canMoveTo = ModelAccess.getInstance().getCopyHelper().CanMoveTo(diagElement.ElementEntity, parent, null);
				if (!canMoveTo)
				{
					break;
				}
			}

			return canMoveTo;
		}

		protected override void moveElements(Object[] data)
		{
			// data[0] holds the total offset. Shapes that are not Movable stay where they are.
			Point delta = (Point)data[0];

			IEnumerator eltEnum = Elements.GetEnumerator();
			while (eltEnum.MoveNext())
			{
				IDiagramElement diagElem = eltEnum.Current as IDiagramElement;
				IShape shape = diagElem.Shape;
				if (shape.Movable)
				{
					shape.moveBy(delta);
				}
			}
		}



		protected override bool isDoCutAndPaste()
		{
			// False when no parent is highlighted.
			return FutureParent != null && this.FutureParent.EntityId != this.CurrentParent.EntityId;
		}

		protected override void cutAndPasteElements(Object[] data)
		{
			Point delta = (Point)data[0];

			ICopyHelper copyHelper = ModelAccess.getInstance().getCopyHelper();
			Entity pasteParent = null;
			Reference pasteParentRef = null;
			ArrayList elements = new ArrayList();
			// Only nodes are reparented. Each one gets a stored location so that it keeps its
			// on-screen position under the new parent.
			for (int i = 0; i < Elements.Count; i++)
			{
				IDiagramElement currentElem = Elements[i] as IDiagramElement;
				if (currentElem is IDiagramNode)
				{
					elements.Add(currentElem.ElementReference);
					if (pasteParent == null)
					{
						pasteParent = this.FutureParent.ElementEntity;
						pasteParentRef = this.FutureParent.ElementReference;
					}

					//Now set the logical node location so that it appears
					//at the right abs loc
					//Save off the original storages

					IShape shape = currentElem.Shape;
					Rectangle currentBounds = shape.DisplayBox;

					Point currentAbsLoc = currentBounds.Location;
					// The new absolute location is turned into one relative to the new parent's
					// display box, unless that parent has no container. For example, a box at
					// (100,50) moved by (20,10) lands at (120,60); under a parent whose box is at
					// (80,40), the saved location is (40,20).
					currentAbsLoc.Offset(delta.X, delta.Y);
					Point loc;
					if (this.FutureParent.ContainerHolder != null)
					{
						//my logical parent's logical origin is at my abs parent's loc
						Rectangle parentBounds = ((IShape)this.FutureParent.Shape).DisplayBox;
						Point parentAbsLoc = parentBounds.Location;
						loc = new Point(currentAbsLoc.X - parentAbsLoc.X, currentAbsLoc.Y - parentAbsLoc.Y);
					}
					else
					{
						//I'm top level, my rel loc is the abs loc
						loc = currentAbsLoc;
					}

					DesignPropUtil.SaveNodeLocation(currentElem as IDiagramNode, loc);
				}
			}

			// use a set to avoid duplicate elements in clipBoard
			Hashset clipboardSet = new Hashset();
			Hashset linkRefSet = new Hashset();

			// add all top-level and child-nodes to clipboard
			foreach (IDiagramElement diagElem in Elements)
			{
				Reference eltRef = diagElem.ElementReference;
				if (eltRef != null)
				{
					AddToClipboardSet(eltRef, clipboardSet, linkRefSet);
				}
			}

			// add links that are entirely within clipboard-scope
			foreach (Reference linkRef in linkRefSet)
			{
				if (clipboardSet.Contains(linkRef.Source)
					&& clipboardSet.Contains(linkRef.Destination))
				{
					IDiagramLink diagLink = DiagramService.getDiagramElement(
						linkRef.getUniqueName().getID()) as IDiagramLink;
					if (diagLink != null)
					{
						MoveLinkPoints(diagLink, delta);
					}
				}
			}

			// With no nodes to reparent, the method stops here, after the link points have already
			// been shifted.
			if (elements.Count == 0)
			{
				return;
			}

			Element[] list = new Element[elements.Count];
			elements.CopyTo(list);
			{
				//Create a template
				Entity ptemplate = ModelAccess.getInstance().createEntityTemplate();
				ptemplate.setObjectPropertyValue("Location", this.DiagramView.LastClick);
				//Skip the setLocation call since the drop is where the paste is
				//going to go
				ptemplate.setObjectPropertyValue("SkipLocation", bool.TrueString);
				ptemplate.setObjectPropertyValue("ParentReference", pasteParentRef);
				//Now paste
				if (copyHelper.CanMoveTo(list, pasteParent, ptemplate))
				{
					copyHelper.MoveTo(list, pasteParent, ptemplate);
				}
			}
		}

		/// <summary>
		/// Shifts only the interior bend points by the offset. A four-point link moves points 1 and
		/// 2, and a link with two or fewer points is left unchanged.
		/// </summary>
		private void MoveLinkPoints(IDiagramLink sourceLink, Point location)
		{
			IElementLinkShape linkShape = sourceLink.LinkShape;
			{
				// don't change first and last point
				for (int i = 1; i < linkShape.pointCount() - 1; ++i)
				{
					Point point = linkShape.getPointAt(i);
					linkShape.setPointAt(
						new Point(point.X + location.X,
									point.Y + location.Y),
						i);
				}
			}
		}

		/**
     * Compile all references that are located under this element 
     * and all the links, that are located under this element or are parents
     * of links that lie under this element.
     * */
		private void AddToClipboardSet(Reference reference, Hashset clipboardElements, Hashset linkRefSet)
		{
			// The set absorbs duplicates when a reference is reached both directly and as a
			// descendant of another selected element.
			clipboardElements.Add(reference);
			if (LinkHelper.IsLink(reference))
			{
				linkRefSet.Add(reference);
			}

			// decent recursivley throug child references
			ReferenceEnumeration children = reference.references();
			while (children.hasMoreElements())
			{
				Reference childRef = children.next();
				AddToClipboardSet(childRef, clipboardElements, linkRefSet);
			}
		}

		public override void deactivate()
		{
			base.deactivate();
			// The parent highlight is removed after the base deactivation, so no highlighted node
			// stays on screen once the tool is left.
			HighlightUtil.removeHighlidht(DiagramView, FutureParent);
		}

		/// <summary>
		/// Shifts the stored outlines without drawing them.
		/// </summary>
		protected virtual void adjustRects(int deltaX, int deltaY)
		{
			for (int i = 0; i < badRects.Count; i++)
			{
				Rectangle r = (Rectangle)badRects[i];
				r = new Rectangle(new Point(r.X + deltaX, r.Y + deltaY), r.Size);
				badRects[i] = r;
			}
		}

		protected override void drawOutlines(Point delta)
		{
			// Each rectangle is drawn at its new position and stored there, so delta must be
			// measured from the last drawn position, not from the start of the drag.
			for (int i = 0; i < badRects.Count; i++)
			{
				Rectangle r = (Rectangle)badRects[i];
				r = new Rectangle(new Point(r.X + delta.X, r.Y + delta.Y), r.Size);
				DrawXOR(r);
				badRects[i] = r;
			}
		}

		/// <summary>
		/// Drawing the same rectangle in XOR a second time restores the pixels. This erases what
		/// drawOutlines last drew, provided the rectangles were not shifted in between.
		/// </summary>
		protected override void clearOutlines()
		{
			for (int i = 0; i < badRects.Count; i++)
			{
				DrawXOR((Rectangle)badRects[i]);
			}
		}

		void DrawXOR(Rectangle rect)
		{
			DiagramView.DiagramGraphics.DrawXORRectangle(Pen, rect);
		}

		protected IDiagramNode CurrentParent
		{
			get
			{
				return fCurrentParent;
			}

			set
			{
				fCurrentParent = value;
			}
		}

		protected IDiagramNode FutureParent
		{
			get
			{
				return fFutureParent;
			}

			set
			{
				this.fFutureParent = value;
			}
		}

		protected IList Elements
		{
			get
			{
				return fElements;
			}

			set
			{
				this.fElements = value;
			}
		}

		/// <summary>
		/// Outline rectangles in view coordinates, updated in place while dragging.
		/// </summary>
		IList badRects;
		IList fElements;

		IDiagramNode fFutureParent = null;
		IDiagramNode fCurrentParent = null;
		/// <summary>
		/// Offset that adjustPoint removes before snapping and adds back afterwards; it starts as
		/// Point.Empty.
		/// </summary>
		Point pickUpPoint = Point.Empty;
	}
}
