using System;
using System.Drawing;

using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Tool {
    /// <summary>
    /// Provides the mechanisms to drag a message link.
    ///<para> The points of the message outline are stored when the drag starts. When the drag ends, the message
    ///is moved between the first and the last of these points.</para>  
    /// </summary>
    public class MessageDragTool : LinkDragTool {
        
        private Point[] pointList;
        private IDiagramLink diagramLink = null;
        private SMessageLinkShape linkShape = null;

        /// <summary>
        /// This constructor does not nothing but providing a instance of this tool.
        /// </summary>
        public MessageDragTool() : base() {}


        /// <summary>
        /// This method stores all necessary data associated with the moved diagram object within the attributes of the tool. 
        /// </summary>
        /// <param name="data"> An array which contains all necessary data.</param>
        public override void setData(object[] data) {
            diagramLink = data[0] as IDiagramLink;
            linkShape = diagramLink.LinkShape as SMessageLinkShape;
            // The outline points are copied now, so the stored endpoints do not change even if the
            // shape's point list changes during the drag.
            this.pointList = new Point[linkShape.PointList.Count];

            linkShape.PointList.CopyTo(this.pointList, 0);
        }

        /// <summary>
        /// This method overrides the MoveElements-method of the default tool. Instead of moving the diagram object to a new
        /// parent, it moves the message between the first and the last point of its outline.
        /// </summary>
        /// <param name="data">Not used.</param>
        protected override void moveElements(object[] data) {
            // The first and last outline points become the message's new source and destination.
            InteractionToolUtil.MoveMessage(this.DiagramService, diagramLink.ElementReference, linkShape, this.pointList[0], this.pointList[this.pointList.Length-1]);
        }

        protected override int NotifyMode {
            get {
                // Like the activation drag, this clears the lowest notification bit while the
                // message is moved.
                return base.NotifyMode & ~1;
            }
        }

        protected override void clearOutlines() {
            // An XOR polygon drawn again over itself erases the outline, so clearing means drawing
            // the same points a second time.
            drawOutlines();
        }

        private void drawOutlines() {
            this.DiagramView.DiagramGraphics.DrawXORPolygon(this.Pen, pointList);
        }
    }
}
