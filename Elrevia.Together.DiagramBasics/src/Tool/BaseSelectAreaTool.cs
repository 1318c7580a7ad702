/*
 * Rubber-band selection tool: RubberBandTool, the base class, handles the band, and on release
 * this class selects elements the band touches. If the pointer moved away from Anchor,
 * PerformActionOnArea collects each visible node directly under RootDiagramNode, and each link of
 * such a node, whose display box intersects selectionArea, and these replace the current
 * selection. Auto-scroll is on from MouseDown until MouseUp or deactivate, and MouseDrag stores
 * the pointer in LastPoint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics.Tool
{
    public partial class BaseSelectAreaTool : RubberBandTool, IAutoScrollClient
    {
        private AutoScroller autoScroller;
        private System.Drawing.Point lastPoint;
        private System.Drawing.Rectangle selectionArea = Rectangle.Empty;
        public BaseSelectAreaTool() : base("Select_Area")
        {
            this.autoScroller = new Elrevia.Together.DiagramBasics.Tool.AutoScroller(this);
        }
        public override void MouseDown(MouseEventArgs evt)
        {
            base.MouseDown(evt);
            this.AutoScrollEnabled = true;
        }
        public override void MouseUp(MouseEventArgs evt)
        {
            // Auto-scroll stops before the base class handles the release.
            this.AutoScrollEnabled = false;
            base.MouseUp(evt);
            // A click without movement leaves the existing selection untouched.
            if (evt.X != Anchor.X || evt.Y != Anchor.Y)
            {
                PerformActionOnArea(false);
            }
        }
        public override void MouseDrag(MouseEventArgs evt)
        {
            base.MouseDrag(evt);
            this.LastPoint = new Point(evt.X, evt.Y);
        }
        public override void deactivate()
        {
            base.deactivate();
            this.AutoScrollEnabled = false;
        }
        /// <summary>
        /// UpdateSelectionArea runs first, before intersects reads selectionArea. Links are checked
        /// only for visible nodes, so a link reached only through a hidden node is not selected.
        /// </summary>
        protected virtual void PerformActionOnArea(bool toggle)
        {
            UpdateSelectionArea();
            // select diagram nodes
            ArrayList elements = new ArrayList();
            foreach (IDiagramNode node in DiagramService.RootDiagramNode.Nodes)
            {
                if (node.Shape != null && (node.Shape as Elrevia.Together.OpenAPI3.Diagram.Shape.IShape).Visible)
                {
                    if (intersects(((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape)node.Shape).DisplayBox))
                    {
                        elements.Add(node);
                    }
                    foreach (IDiagramElement link in node.Links)
                    {
                        if (intersects(((Elrevia.Together.OpenAPI3.Diagram.Shape.IShape)link.Shape).DisplayBox))
                        {
                            elements.Add(link);
                        }
                    }
                }
            }
            // The selection is replaced, not extended.
            DiagramSelection.clearSelection();
            DiagramSelection.addSelection(elements);
        }
        /// <summary>
        /// Rectangle.IntersectsWith needs an overlap of positive area, and a partial overlap is
        /// enough. Example: a band at (0,0,10,10) does not select a box at (10,0,5,5), because the
        /// two only share an edge.
        /// </summary>
        private bool intersects(Rectangle shapeBounds)
        {
            return this.selectionArea.IntersectsWith(shapeBounds);
        }
        #region accessors
        private bool AutoScrollEnabled
        {
            get
            {
                return this.autoScroller.AutoScrollEnabled;
            }
            set
            {
                this.autoScroller.AutoScrollEnabled = value;
            }
        }

        public virtual System.Drawing.Point LastPoint
        {
            get
            {
                return this.lastPoint;
            }
            set
            {
                this.lastPoint = value;
            }
        }
        #endregion
    }
}
