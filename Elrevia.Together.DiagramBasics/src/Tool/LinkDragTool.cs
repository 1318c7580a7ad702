/*
 * Drags a link's bend points. setData copies the link shape's points into myPoints, and a
 * LazyLinkHandle can supply the index of the dragged point. MouseDown then picks the segment under
 * Anchor. While dragging, drawOutlines gets new points from LayoutUtility.calculateLink for
 * LastPoint and draws them as an XOR polygon, and clearOutlines draws the same polygon again to
 * erase it. moveElements writes myPoints back into the shape between willChange and changed, with
 * EventsLocked true during the rebuild.
 */
using System.Drawing;
using System;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Undo;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.InternalAPI.Util.Undo;

namespace Elrevia.Together.DiagramBasics.Tool
{

    public class LinkDragTool : BaseDragTool
    {
        /// <summary>
        /// Tells whether a LazyLinkHandle was used to start dragging
        /// </summary>
        private bool myLazyUsed = false;
        /// <summary>
        /// Working copy of the link's points; each non-null calculateLink result replaces it, and
        /// moveElements writes it back.
        /// </summary>
        private Point[] myPoints = null;
        /// <summary>
        /// The index of the dragged point
        /// </summary>
        private int myPointIndex = 0;
        /// <summary>
        /// Link being dragged; data[0] of setData must be an IDiagramLink whose LinkShape is an
        /// ILinkShape, because the code reads both without null checks.
        /// </summary>
        private IDiagramLink myDiagramLink = null;

        public LinkDragTool() : base("Move_Link")
        {
        }

        public override void setData(Object[] data)
        {
            myDiagramLink = data[0] as IDiagramLink;
            ILinkShape shape = myDiagramLink.LinkShape as ILinkShape;
            myPoints = new Point[shape.pointCount()];
            for (int i = 0; i < shape.pointCount(); i++)
            {
                myPoints[i] = shape.getPointAt(i);
            }
            // Only a second item that is a LazyLinkHandle sets the lazy flag and the starting
            // index; otherwise the index stays 0.
            if (data.Length > 1)
            {
                LazyLinkHandle handle = data[1] as LazyLinkHandle;
                if (handle != null)
                {
                    myLazyUsed = true;
                    myPointIndex = handle.getIndex();
                }
            }
        }
        public override void MouseDown(System.Windows.Forms.MouseEventArgs evt)
        {
            base.MouseDown(evt);
            if (myPoints == null)
            {
                return;
            }
            // Each segment from point i to point i+1 is tested, and the last one that contains
            // Anchor wins, even over an index taken from a LazyLinkHandle. Example: with Anchor on
            // a bend shared by segments 1 and 2, the index becomes 2. If no segment contains
            // Anchor, the earlier index stays.
            for (int i = 0; i < myPoints.Length - 1; i++)
            {
                if (Geom.LineContainsPoint(myPoints[i], myPoints[i + 1], Anchor))
                {
                    myPointIndex = i;
                }
            }
        }
        /// <summary>
        /// data[0] must be a boxed Point, or the cast throws; the final geometry is the myPoints
        /// array from the last drawOutlines call.
        /// </summary>
        protected override void moveElements(object[] data)
        {
            Point delta = (Point)data[0];
            myDiagramLink.LinkShape.willChange();
            myDiagramLink.LinkShape.EventsLocked = true;
            (myDiagramLink.LinkShape as ILinkShape).removePoints();
            for (int i = 0; i < myPoints.Length; i++)
            {
                (myDiagramLink.LinkShape as ILinkShape).addPoint(myPoints[i]);
            }
            myDiagramLink.LinkShape.EventsLocked = false;
            myDiagramLink.LinkShape.changed();
        }
        /// <summary>
        /// The new points come from LastPoint, myPointIndex and myLazyUsed. A null result keeps the
        /// previous points, so the outline is drawn where it was before.
        /// </summary>
        protected override void drawOutlines(Point delta)
        {
            Point[] newPoints = DiagramService.LayoutUtility.calculateLink(myDiagramLink, LastPoint, myPointIndex, myLazyUsed);
            if (newPoints != null)
            {
                myPoints = newPoints;
            }
            this.drawLink();
        }

        /// <summary>
        /// Erasing works only if myPoints has not changed since the last drawOutlines call, because
        /// the XOR polygon must be drawn again at the same place.
        /// </summary>
        protected override void clearOutlines()
        {
            this.drawLink();
        }

        private void drawLink()
        {
            DiagramView.DiagramGraphics.DrawXORPolygon(Pen, myPoints);
        }



        /// <summary>
        /// Undoable command that replaces a link's points with the given array, using the same
        /// remove, add, lock and notify steps as moveElements.
        /// </summary>
        private class DragLinkCommand : IUndoableCommand
        {
            private string myDescription;
            /// <summary>
            /// Each command keeps its own undo contexts, so a later command does not replace them.
            /// </summary>
            private IUndoContext[] myUndoContexts;
            private Point[] myPoints = null;
            private IDiagramLink myDiagramLink = null;

            public DragLinkCommand(ReferenceCollection diagram, IDiagramLink link, Point[] points)
            {
                this.myDiagramLink = link;
                this.myPoints = points;
	            this.myDescription = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CoreResourceProvider().GetString("Command.DragLink.Text");
				IUndoContext[] tmpContexts = new IUndoContext[1];
				// The single undo context is created for the diagram's reference collection passed
				// to the constructor.
				tmpContexts[0] = UndoContext.CreateContextForDiagram(diagram);
				myUndoContexts = tmpContexts;
			}
			
			public string Description
			{
				get
				{
					return myDescription;
				}
			}
    
			public IUndoContext[] GetUndoContexts()
			{
				return myUndoContexts;
			}
			
			public void Execute()
			{
				myDiagramLink.LinkShape.willChange();
				myDiagramLink.LinkShape.EventsLocked = true;
				(myDiagramLink.LinkShape as ILinkShape).removePoints();
				for (int i = 0; i < myPoints.Length; i++)
				{
					(myDiagramLink.LinkShape as ILinkShape).addPoint(myPoints[i]);
				}
				myDiagramLink.LinkShape.EventsLocked = false;
				myDiagramLink.LinkShape.changed();
			}
		}
    }
}
