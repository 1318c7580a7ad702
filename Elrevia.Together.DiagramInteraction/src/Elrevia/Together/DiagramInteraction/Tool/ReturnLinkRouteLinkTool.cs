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
    /// Route tool for return links. As a return link is always the source of its underlying model element,
    /// it refuses every reroute.
    /// </summary>
    public class ReturnLinkRouteLinkTool : BaseRouteLinkTool {

        public ReturnLinkRouteLinkTool(): base() {}

        /// <summary>
        /// As Returns link are always the source of the associated model element, there's no implementation of this method at all.
        /// </summary>
        protected override void routeLink() {}
       
        protected override bool canRouteLink(IDiagramNode node) {
            // Refusing here keeps the route tool from ever calling routeLink for a return link.
            return false;
        }
    }
}
