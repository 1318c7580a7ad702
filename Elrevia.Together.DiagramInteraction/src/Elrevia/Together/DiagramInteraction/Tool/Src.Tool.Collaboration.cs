using System;
using System.Linq;
using System.Windows.Forms;

using Elrevia.Together.DiagramInteraction.Shapes;

using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.InternalAPI;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;


namespace Elrevia.Together.DiagramInteraction.Tool
{
    /// <summary>
    /// This tool fully done the route of a collaboration link.
    /// </summary>
    public class CollaborationLinkRouteLinkTool : BaseRouteLinkTool {

        public CollaborationLinkRouteLinkTool(): base() {}

        /// <summary>
        /// Command creation to modify the entities and the diagram elements, so that another action could be applied afterwards.
        /// </summary>
        protected override void routeLink() {
            // The link is rerouted to the new node at whichever end myChangeDest selects; no order
            // numbers are involved in a collaboration view.
            CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(
            new RerouteCollaborationLinkCommand(myDiagramLink.ElementEntity, myNewNode.ElementEntity, myChangeDest));
        }

        /// <summary>
        /// Checks that the link can be rerouted from one node to another.
        /// </summary>
        protected override bool canRouteLink(IDiagramNode node) {
            string val = node.getEntityProperty("ReadOnly");
            string val1 = this.DiagramService.DiagramReference.getPropertyValue("ReadOnly");

            // A read-only node or a read-only diagram refuses every reroute.
            if((val!=null && val.Equals(bool.TrueString)) || 
                val1!=null && val1.Equals(bool.TrueString)) return false;
            
            Entity link = myDiagramLink.ElementEntity;
            Entity node_ = node.ElementEntity;
            
            // Dropping the link back onto the end it is already attached to is refused, so no
            // command is run that changes nothing.
            if((myChangeDest && (object)((Link) link).Destination == node_) || 
                !myChangeDest && (object)((Link) link).Source == node_) return false;
            return true;
        }
    }

}
