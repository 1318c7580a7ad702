/*
 * Lets the user drag an activation in a sequence diagram, with the message that starts it
 * following along. While dragging, the message is shifted vertically by the same delta. On drop,
 * the message is rerouted in the model so that the activation gets a new parent, with order
 * numbers recomputed from the vertical drop position. The message belonging to an activation is
 * found by getMessageByActivation. MouseUp stores the drop point that cutAndPasteElements reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Diagram.Basics.Diagram;
using Elrevia.Together.Diagram.Basics.Diagram.Tools;

using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;

using Elrevia.Together.DrawingSurface;

namespace Elrevia.Together.DiagramInteraction.Tool
{
	/// <summary>
	/// Special for drag alowed Activation.
	/// extends NodeDragTool and not the ActivationDragTool, that is used by the core of the Together.
	/// </summary>
	public class ActivationDragTool : NodeDragTool
	{
		/// <summary>
		/// Holds the last mouse-up position. Only its Y value is used, to compute order numbers in
		/// cutAndPasteElements, and it stays (0,0) until the first mouse-up.
		/// </summary>
		private Point DragPoint;
		
		#region Protected function
		/// <summary>
		/// Override the method. moves the activation with its message.
		/// </summary>
		/// <param name="data">The data contain the location where the activation is moved.</param>
		protected override void moveElements(object[] data)
		{
			// Only the first dragged element is handled.
			IDiagramNode activation = base.Elements[0] as IDiagramNode;
			Reference refMessage = getMessageByActivation(activation.ElementReference);
			if (refMessage==null)
			{
				return;
			}
			Link message = (Link)refMessage.getEntity();
			// A nested activation whose parent is the message's own source is left where it is.
			if (message.Destination == activation.ElementEntity && 
					message.Destination.getParent() == message.Source)
			{
				return;
			} 
            SMessageLinkShape messageShape = InteractionDiagramUtil.FindShapeForReference(this.Diagram, refMessage) as SMessageLinkShape;

			// data[0] carries the drag delta. Only Y is applied, so both ends keep their X. For
			// example, a source at (40,100) with delta (15,20) gives a start of (40,120).
			Point delta = (Point)data[0];
            Point startPoint, endPoint;
            Point sourcePoint = messageShape.SourcePoint;
            startPoint = new Point(sourcePoint.X, messageShape.SourcePoint.Y
                + delta.Y);
            Point destinationPoint = messageShape.DestinationPoint;
            endPoint = new Point(destinationPoint.X, messageShape.DestinationPoint.Y
                + delta.Y);
            InteractionToolUtil.MoveMessage(this.Diagram, refMessage, messageShape, startPoint, endPoint);                                
        }

		/// <summary>
		/// Removes the notify mode set, because cannot change the position of the element inside the diagram.
		/// </summary>
		protected override int NotifyMode 
        {
            get 
            { 
                // Clears the lowest flag bit and keeps every other bit of the base mode.
                return base.NotifyMode & ~1; 
            }
        }

		/// <summary>
		/// Override of the base method.
		/// </summary>
		/// <param name="shape">IDiagramElement the place where the point is dragged.</param>
		/// <returns>True or false depending on the checks for moving the Activation.</returns>
		protected override bool canCreateNode(IShape shape)
		{
			IDiagramElement elementBeingDroppedOn = shape as IDiagramElement;
			// first common drag&droppping rules are checked
			if(!base.canCreateNode((IShape)elementBeingDroppedOn))
			{
				return false;
			}

			Entity elementToDropOn = elementBeingDroppedOn.ElementEntity;

			IDiagramNode activationBeingDragged = Elements[0] as IDiagramNode;
			Entity activation = activationBeingDragged.ElementEntity;

			/*The code below ensures the nested activation could not change the parent one*/
			if (activation.getParent()==elementToDropOn)//drag the child
			{
				// Dropping back onto the current parent is always allowed.
				return true;
			}

			Reference refMessage = getMessageByActivation(activationBeingDragged.ElementReference);
			if (refMessage == null)
			{
				return false;
			}
			Entity message = refMessage.getEntity();
			// True when the dragged activation is the message's destination, which tells
			// CanRouteMessage which end moves.
			bool ifMessageSourceActivation = ((Link)message).Destination.Equals(activation);

			return InteractionToolUtil.CanRouteMessage(message, elementToDropOn, ifMessageSourceActivation);
		}

		/// <summary>
		/// The core of the operation. Sets the correct parent for the activation, with its statements.
		/// Reroute the connected message - Update the model and the diagram.
		/// </summary>
		/// <param name="data"></param>
		protected override void cutAndPasteElements(object[] data)
		{
			IDiagramNode activation = Elements[0] as IDiagramNode;
			IDiagramElement futureParent = this.FutureParent;

			Reference refMessage = getMessageByActivation(activation.ElementReference);
			if (refMessage == null)
			{
				return;
			}
			Entity message = refMessage.getEntity();
			Entity fromEnt = ((Link)message).Source as Entity;
			Entity toEnt = ((Link)message).Destination as Entity;

			if (message == null)
			{
				return;
			}

			// True when the activation is the message's destination. In that case only the
			// destination end moves below.
			bool ifMessageSourceActivation = ((Link)message).Destination.Equals(activation.ElementEntity);
			// These start as the current order numbers of the message and its two ends, and are
			// kept unless recomputed below.
			int lorder = InteractionModelUtil.GetOrderNumber(message);
			int texOrder = InteractionModelUtil.GetOrderNumber(fromEnt);
			int barOrder = InteractionModelUtil.GetOrderNumber(toEnt);

			if (!ifMessageSourceActivation)
			{
				// The activation is on the source side here, so the drop target becomes the
				// message's new source.
				fromEnt = futureParent.ElementEntity;
				if ("Object".Equals(fromEnt.getUniqueName().getMetaclass()))
				{
					// When dropped on a lifeline object, the destination becomes the object
					// enclosing the old destination, and the message order is kept.
					toEnt = InteractionModelUtil.FindParentByMetaclass
						(((Link)message).Destination as Entity, "Object", false);
				} 
				else 
				{
					toEnt = InteractionModelUtil.FindDestinationActivation
					    (((Link)message).Destination as Entity, fromEnt);

					// The message order is recomputed from the drop Y under the new source
					// activation.
					lorder = InteractionToolUtil.defineMessageOrderEnt(fromEnt, base.Diagram, DragPoint.Y);
				}
				// Both end orders are updated in place by ref.
				InteractionToolUtil.defineActivationsOrderEnt(ref texOrder, ref barOrder, fromEnt, toEnt, base.Diagram, DragPoint.Y);
			}
			else 
			{
				fromEnt = ((Link)message).Source as Entity;
				// The source stays the same. A destination activation is looked up under the drop
				// target, and only its order is recomputed.
				toEnt = InteractionModelUtil.FindDestinationActivation(futureParent.ElementEntity, fromEnt);
				InteractionToolUtil.defineActivationOrderEnt(ref barOrder, toEnt, DragPoint.Y,base.Diagram);
			}
			// Applies the new parent and the three order numbers to the model in one call.
			InteractionModelUtil.RerouteMessage(message, futureParent.ElementEntity, ifMessageSourceActivation, lorder, texOrder, barOrder);           
		}
			
		#region IDiagramTool Members

		/// <summary>
		/// Be sure the drag tool is deactivated on mouse up. When try to copy and paste element in the diagram, 
		/// we receive a ClassCastException - "Elrevia.Together.DiagramExtensions.Layout.Node.NodeShape" 
		/// could not be cast to "Elrevia.Together.Diagram.Basics.Diagram.IDiagramNode". 
		/// Actually this raises a CastException, but it is thrown in the finally block again. 
		/// </summary>
		/// <param name="evt">MouseEventArgs</param>
		public override void MouseUp(MouseEventArgs evt)
		{
			// Recorded before deactivating and before the base handler runs, so later processing
			// sees this drop position.
			DragPoint = new Point(evt.X, evt.Y);
			this.deactivate();
			base.MouseUp( evt );
		}

		#endregion
		#endregion
		
		#region Private function
		private Reference getMessageByActivation(Reference activation)
		{
			// The predecessor message is tried first. Otherwise the diagram's chain sequence is
			// scanned for a message whose source is the activation.
			Reference message = InteractionModelUtil.GetPredecessorMessage(activation);
			if(message == null)
			{
				IList messageSeq = InteractionModelUtil.GetChainSequence(base.Diagram.DiagramReference);
				foreach(Reference msg in messageSeq)
				{
					// The object casts force a reference identity comparison rather than a call to
					// Equals.
					if((object)((Link)msg.getEntity()).Source == (object)activation.getEntity())
					{
						message = msg;
						break;
					}
				}
			}
			return message;
		}
		#endregion
	}
}
