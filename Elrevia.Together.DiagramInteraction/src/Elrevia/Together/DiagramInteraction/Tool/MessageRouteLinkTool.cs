using System;
using System.Collections;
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


namespace Elrevia.Together.DiagramInteraction.Tool
{
    /// <summary>
    /// This tool fully done the route of a message link.
    /// </summary>
    public class MessageRouteLinkTool : BaseRouteLinkTool {

        public MessageRouteLinkTool(): base() {}

        
        /// <summary>
        /// Command creation to modify the entities and the diagram elements, so that another action could be applied afterwards.
        /// Depending on which node the new link is connected to, it modifies the ordinal numbers of the new message link and
        /// its source and target source activations. Source activation could refer to an object or activation.
        /// Once the calculation are done, it modifies the source and target node of the link and the underlying model element.
        /// </summary>
        protected override void routeLink() {
            // The current order numbers are read first; each branch recomputes only the values
            // that its end of the link affects.
            Entity link = myDiagramLink.ElementEntity;
            Entity msgSrc = ((Link) link).Source as Entity;
            Entity msgDest = ((Link) link).Destination as Entity;

            int linkOrderNumber = InteractionModelUtil.GetOrderNumber(link);
            int msgSrcOrderNumber = InteractionModelUtil.GetOrderNumber(msgSrc);
            int msgDestOrderNumber = InteractionModelUtil.GetOrderNumber(msgDest);

            if(!myChangeDest) {
                msgSrc = myNewNode.ElementEntity;
                bool isObject = "Object".Equals(msgSrc.getUniqueName().getMetaclass());
                // A new object source has no activation order, so the destination is lifted to its
                // object.
                if (isObject)  msgDest = InteractionModelUtil.FindParentByMetaclass(((Link) link).Destination as Entity, "Object", false);
                else msgDest = InteractionModelUtil.FindDestinationActivation(((Link) link).Destination as Entity, msgSrc);
                
                // Unlike the activation drag, the message order is recomputed even for an object
                // source, using the drag height.
                linkOrderNumber = InteractionToolUtil.defineMessageOrderEnt(msgSrc, this.DiagramService, this.DragPoint.Y);
                InteractionToolUtil.defineActivationsOrderEnt(ref msgSrcOrderNumber, ref msgDestOrderNumber, msgSrc, msgDest, this.DiagramService, this.DragPoint.Y);
             } else {
                msgSrc = ((Link) link).Source as Entity;
                msgDest = InteractionModelUtil.FindDestinationActivation(myNewNode.ElementEntity, msgSrc);
                InteractionToolUtil.defineActivationOrderEnt(ref msgDestOrderNumber, msgDest, this.DragPoint.Y, this.DiagramService);
            }
           
            // Flags the affected statement blocks before the command runs, while the shapes still
            // show the old layout.
            setCaption();
            
            String undoLabel = ResourcesAccess.ResManager.CallerResourceProvider().GetString("Command.RerouteMessage.Text");
            CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(
                new RerouteMessageLinkCommand(link, myNewNode.ElementEntity, myChangeDest, linkOrderNumber, msgSrcOrderNumber, msgDestOrderNumber, undoLabel));
        }

        
        private void setCaption() {
            // Unlike the create tool, this starts from the node the link is rerouted to, not from
            // the source node.
            Entity parent = myNewNode.ElementEntity;
            if("Object".Equals(parent.getUniqueName().getMetaclass())) return;
     
            // Climbs to the enclosing activation. It does not terminate if there is no activation
            // above.
            while (!"Activation".Equals(parent.getUniqueName().getMetaclass()))
                parent= parent.getParent();
            
            IList actList = InteractionModelUtil.GetActivationStatementBlocks(parent, true);
            INodeShape shape;
            foreach (Entity statement in actList){
                shape = InteractionDiagramUtil.FindShapeForEntity(this.DiagramService, statement) as INodeShape;
                if(shape.DisplayBox.Top > this.DragPoint.Y)
                    statement.setObjectPropertyValue("Affected_By_Inserted_Message", true);
            }
        } 
        
        /// <summary>
        /// Checks that the link can be rerouted from one node to another.
        /// </summary>
        protected override bool canRouteLink(IDiagramNode node) {
            string val1 = node.getEntityProperty("ReadOnly");
            string val2 = this.DiagramService.DiagramReference.getPropertyValue("ReadOnly");

            // A read-only node or a read-only diagram refuses every reroute.
            if((val1!=null && val1.Equals(bool.TrueString)) || val2 != null && val2.Equals(bool.TrueString)) return false;
            
            Entity link = myDiagramLink.ElementEntity;
            Entity node_ = node.ElementEntity;
 
            // myChangeDest says which end of the message is checked against the new node.
            return InteractionToolUtil.CanRouteMessage(link, node_, myChangeDest);
        }
    }
}
