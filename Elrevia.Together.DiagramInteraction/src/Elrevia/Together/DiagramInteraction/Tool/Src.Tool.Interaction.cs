using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Elrevia.Together.InternalAPI;
using Elrevia.Together.DiagramInteraction;

using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

using Reference = Elrevia.Together.OpenAPI3.Model.Elements.Reference;

namespace Elrevia.Together.DiagramInteraction.Tool
{
    /// <summary>
    /// It creates a message link from one point to another. Before the real link creation takes place, it sets
    /// some parameters needed by the command executed in the base class. Once it is finished, it connects the source and
    /// target node through the link.
    /// </summary>
    public class InteractionCreateLinkTool:BaseCreateLinkTool {
        
        /// <summary>
        /// This is true while the action copies a call message, which then ends on the node where
        /// it started.
        /// </summary>
        private bool cToolLink = false;

        public InteractionCreateLinkTool() :base(true)	{}

        /// <summary>
        /// Sets the prepared data and remembers whether the current action copies a call message link.
        /// </summary>
        /// <param name="data">Passed to the base tool.</param>
        public override void setData(object[] data) {
            base.setData(data);
            cToolLink = this.Action is CallMessageLinkCopyAction;
        }

        /// <summary>
        /// A copied call message ends on its own source node. A return link ends on the source of the message
        /// preceding the source node.
        /// </summary>
        /// <param name="evt">Contains the cursor location.</param>
        public override void MouseDown(MouseEventArgs evt) {
            base.MouseDown(evt);
            
            if (cToolLink && SourceNode!= null) {
                DestNode= SourceNode;
                // The creation finishes on the press itself; the user does not drag to a
                // destination.
                endCreation(evt.X, evt.Y);
                return;
            }

            if("Return Link".Equals(Action.ElementMetaclass) && SourceNode!= null) {
                // A return link goes back to the source of the message that leads to the source
                // node, so that message must exist.
                Entity pred = InteractionModelUtil.GetPredecessorMessage(((IDiagramElement)SourceNode).ElementEntity);
                if(pred == null) return;
                Entity ent = ((Link)pred).Source as Entity;
                   
                // The model entity is mapped to its reference in this diagram to find the node
                // that is drawn for it.
                Reference ref1 = this.DiagramService.DiagramReference.FindReferenceForOrigin(ent);
                
                DestNode= this.DiagramService.getDiagramElement(((Element)ref1).getUniqueName().getID()) as IDiagramNode;
                endCreation(evt.X, evt.Y);
            }
        }

        /// <summary>
        /// In the sequence view, stores the order numbers of the new message and of its source and target
        /// activations in the template, so that the model elements are created with them.
        /// </summary>
        /// <param name="context">Holds the template of the message link to create.</param>
        protected override void PrepareContextForCreate(IActionContext context) {
            base.PrepareContextForCreate(context);
            // Order numbers apply only to message links; other link kinds keep the base
            // preparation.
            if(!"Message Link".Equals(Action.ElementMetaclass)) return;
        
            Entity template=context.Template;
            bool getSequence = "Sequence".Equals(getView());
            if(!getSequence) return;

            Entity src = ((IDiagramElement)SourceNode).ElementEntity;        
            Entity dest = ((IDiagramElement)DestNode).ElementEntity;        
            bool isObject = "Object".Equals(src.getUniqueName().getMetaclass());
            // All order numbers derive from the press height of the source point.
            int yPos = SourcePoint.Y;
          
            int srcOrderNumber = InteractionToolUtil.defineMessageOrderEnt(src, this.DiagramService, yPos);
            // The template's property table is created on first use so that later keys are added
            // to the same table.
            Hashtable elementProperties = template.getObjectPropertyValue("ElementProperties") as Hashtable;
            if(elementProperties == null) {
                elementProperties = new Hashtable();
                template.setObjectPropertyValue("ElementProperties", elementProperties);
            }
            // A message starting at an object is numbered within the chain and bound to this
            // diagram's chain reference and id; a message from an activation gets a plain order
            // number.
            if(isObject) {
                elementProperties["ChainNumber"] = srcOrderNumber.ToString();
                int chainRef = InteractionToolUtil.defineMessageChainRef(this.DiagramService, yPos);
                template.setPropertyValue("Ref_Chain_Number", chainRef.ToString());
                template.setPropertyValue("Actual_Diagram_Id", this.DiagramService.DiagramReference.getUniqueName().getID().ToString());
            } else {
                elementProperties["OrderNumber"] = srcOrderNumber.ToString();
            }

            // These start at 1 and may be overwritten by defineActivationsOrderEnt.
            int sourceOrder = 1;
            int destOrder = 1;
            InteractionToolUtil.defineActivationsOrderEnt(ref sourceOrder, ref destOrder, src, dest, this.DiagramService, yPos);
                     
            template.setPropertyValue("Source_Order", sourceOrder.ToString());
            template.setPropertyValue("Destination_Order", destOrder.ToString());
            
            // This is always true here, because a non-sequence view has already returned above.
            if(getSequence) setCaption();
        }
 
        /// <summary>
        /// Marks the statement blocks of the source activation that lie below the new message, so that they are
        /// updated afterwards. Nothing is marked when the source is an object.
        /// </summary>
        private void setCaption() {
            Entity parent = ((IDiagramElement)SourceNode).ElementEntity;
            if("Object".Equals(parent.getUniqueName().getMetaclass())) return;
     
            // Walks up from a nested element to the enclosing activation. It has no stop
            // condition, so the chain must contain an activation.
            while (!"Activation".Equals(parent.getUniqueName().getMetaclass()))
                parent= parent.getParent();
            
            IList actList = InteractionModelUtil.GetActivationStatementBlocks(parent, true);
            INodeShape shape;
            foreach(Entity statement in actList) {
                shape = InteractionDiagramUtil.FindShapeForEntity(this.DiagramService, statement) as INodeShape;
                // Only blocks whose top lies strictly below the insertion height are flagged,
                // because they shift when the new message is inserted.
                if(shape.DisplayBox.Top > SourcePoint.Y)
                    statement.setObjectPropertyValue("Affected_By_Inserted_Message", true);
            }
        }

        private string getView() {
            return ((IDiagramElement)this.DiagramService.RootDiagramNode).getEntityProperty("ViewType");
        }
    }

}
