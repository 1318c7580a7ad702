using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Tool {

    /// <summary>
    /// Provides the mechanisms to drag an activation node and move it and the message on which this activation belongs.
    /// <para>When the activation is moved, the message leading to it is moved by the same vertical distance. When the
    /// activation is dropped onto another node, that message is rerouted to the new node.</para>
    /// </summary>
    public class ActivationDragTool:NodeDragTool {

        /// <summary>
        /// The point where the activation is dropped, set on mouse up; the order calculations below read
        /// its Y value.
        /// </summary>
        private Point pressPoint;
        
        /// <summary>
        /// Keeps the drop point before the base tool moves or reroutes the activation.
        /// </summary>
        /// <param name="evt">Contains the cursor location.</param>
        public override void MouseUp(MouseEventArgs evt) {
            pressPoint = new Point(evt.X, evt.Y);
            base.MouseUp(evt);
        }
        
        /// <summary>
        /// If the activation is moved it is necessary to move also the associated message link to the new location.
        /// </summary>
        /// <param name="data">Contains the shift (moved distance) of the activation in as a point.</param>
        protected override void moveElements(object[] data) {
            // The dragged activation is always the first selected element.
            IDiagramNode diagramNode = Elements[0] as IDiagramNode;
            // Without a predecessor message there is nothing to shift, and only the activation
            // shape moves.
            Reference reference = getPredecessorMessage(diagramNode.ElementReference);
            if(reference == null) return;
            SMessageLinkShape linkShape = InteractionDiagramUtil.FindShapeForReference(this.DiagramService, reference) as SMessageLinkShape;  
            // Only the vertical part of the shift is applied, so the message keeps its horizontal
            // endpoints. For example, a shift of (15, 20) moves a message from y=100 to y=120 on
            // both ends.
            Point shift = (Point) data[0];
            Point src = new Point(linkShape.SourcePoint.X, linkShape.SourcePoint.Y+shift.Y);
            Point dst = new Point(linkShape.DestinationPoint.X, linkShape.DestinationPoint.Y+shift.Y);
            InteractionToolUtil.MoveMessage(this.DiagramService, reference, linkShape, src, dst);
        }

        protected override int NotifyMode {
            get {
                // Clears the lowest notification bit of the base mode, so that this notification
                // is suppressed while the message is moved by hand.
                return base.NotifyMode & ~1;
            }
        }

        /// <summary>
        /// Checks that the message leading to the activation can be rerouted to the entity.
        /// </summary>
        /// <param name="parent">The entity under the actual mouse position.</param>
        /// <returns>True if the entity is a valid target. False otherwise.</returns>
        protected override bool canCreateNode(Entity parent) {
            if(!base.canCreateNode(parent)) return false;

            IDiagramNode diagramNode = Elements[0] as IDiagramNode;
            Entity activation = diagramNode.ElementEntity;
            // Without a predecessor message there is no message to reroute, so the target is valid.
            Reference msgRef = getPredecessorMessage(diagramNode.ElementReference);
            if(msgRef == null) return true;
            Entity msgEnt = msgRef.getEntity();
            // True when the activation is the target of the message, so the destination end is
            // rerouted; otherwise the source end is.
            bool destParent = ((Link) msgEnt).Destination.Equals(activation);
            return InteractionToolUtil.CanRouteMessage(msgEnt, parent, destParent);
        }

        /// <summary>
        /// Reroutes the message leading to the activation to the new parent and recalculates the order numbers of the
        /// message and of its source and target.
        /// </summary>
        /// <param name="data">Not used.</param>
        protected override void cutAndPasteElements(object[] data) {
            IDiagramNode activationNode = Elements[0] as IDiagramNode;
            IDiagramNode futureParentNode= FutureParent;
            // Without a predecessor message there is nothing to reroute.
            Reference linkRef = getPredecessorMessage(activationNode.ElementReference);
            if(linkRef == null) return;
            Entity link = linkRef.getEntity();
            Entity msgSrc = ((Link) link).Source as Entity;
            Entity msgDest = ((Link) link).Destination as Entity;            
                      
            if(link==null) return; // Should never happen.
            // Decides which end of the message follows the dropped activation.
            bool reroutePreDestination = ((Link) link).Destination.Equals(activationNode.ElementEntity);
            int linkOrderNumber = InteractionModelUtil.GetOrderNumber(link);
            int msgSrcOrderNumber = InteractionModelUtil.GetOrderNumber(msgSrc);
            int msgDestOrderNumber = InteractionModelUtil.GetOrderNumber(msgDest);

            if (!reroutePreDestination) {
                msgSrc = futureParentNode.ElementEntity;
                // An object source has no activation order, so the destination is lifted to its
                // owning object and the message order stays unchanged.
                if("Object".Equals(msgSrc.getUniqueName().getMetaclass()))
                    msgDest = InteractionModelUtil.FindParentByMetaclass(((Link) link).Destination as Entity, "Object", false);
                else {
                    msgDest = InteractionModelUtil.FindDestinationActivation(((Link) link).Destination as Entity, msgSrc);
                    // The message order is recomputed from the drop height only when the new
                    // source is an activation.
                    linkOrderNumber = InteractionToolUtil.defineMessageOrderEnt(msgSrc, this.DiagramService, pressPoint.Y);
                }
                InteractionToolUtil.defineActivationsOrderEnt(ref msgSrcOrderNumber, ref msgDestOrderNumber, msgSrc, msgDest, this.DiagramService, pressPoint.Y);
            }
            else {
                msgSrc = ((Link) link).Source as Entity;                
                // Only the destination activation and its order change; the source and the message
                // order keep their current values.
                msgDest = InteractionModelUtil.FindDestinationActivation(futureParentNode.ElementEntity, msgSrc);
                InteractionToolUtil.defineActivationOrderEnt(ref msgDestOrderNumber, msgDest, pressPoint.Y, this.DiagramService);
            }
            
            string undoLabel = ResourcesAccess.ResManager.CallerResourceProvider().GetString("Command.DragActivation.Text");
            // The reroute and all three order numbers are applied in one undoable command, so a
            // single undo restores them together.
            CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new RerouteMessageLinkCommand(link, futureParentNode.ElementEntity, reroutePreDestination, linkOrderNumber, msgSrcOrderNumber, msgDestOrderNumber, undoLabel));
        }
       
        private Reference getPredecessorMessage(Reference activation) {
            // This first tries the model's own predecessor link and falls back to scanning the
            // diagram's chain sequence.
            Reference linkRef = InteractionModelUtil.GetPredecessorMessage(activation);

            if(linkRef==null) {
                IList linkSeq = InteractionModelUtil.GetChainSequence(this.DiagramService.DiagramReference);
                foreach(Reference link in linkSeq) {
                    // This compares references, not entities, and takes the first link in chain
                    // order whose source is this activation.
                    if(link.Source as Reference == activation) {
                        linkRef= link;
                        break;
                    }
                }
            }
            return linkRef;
        }
    }
}
