using System.Collections;
using System.Drawing;

using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

using Reference= Elrevia.Together.OpenAPI3.Model.Elements.Reference;

namespace Elrevia.Together.DiagramInteraction.Tool
{
    /// <summary>
    /// When the create activation tool is activated this tool creates a new activation on an object, a message an an existing
    /// activation.
    /// </summary>
    public class StatementCreateTool : BaseCreateNodeTool {

        public StatementCreateTool(): base() {}

        /// <summary>
        /// This method sets the new order number, depending where the new activation was created.
        /// </summary>
        /// <param name="context">Holds the entity which will be attached with the corresponding order number.</param>
        protected override void PrepareContextForCreate(IActionContext context) {
            base.PrepareContextForCreate(context);
            
            // The top of the new node's bounds is the height used for ordering.
            Point pnt = calculateBounds().Location;
            // One less than the order of a message inserted at the same height, so the statement
            // is numbered before that message. For example, 5 becomes 4.
            int newOrderNumber = InteractionToolUtil.defineMessageOrderEnt(this.FutureParent.ElementEntity, this.DiagramService, pnt.Y) - 1;
            // The statement order is computed relative to the adjusted message order, so it must
            // be called after that value is set.
            int newStmtOrderNumber = InteractionToolUtil.defineStatementOrderEnt(this.FutureParent.ElementEntity, pnt.Y, newOrderNumber, this.DiagramService);
            Hashtable elementProperties = context.Template.getObjectPropertyValue("ElementProperties") as Hashtable;
            // The property table is created on first use so that both keys end up on the template.
            if(elementProperties == null) {
                elementProperties = new Hashtable();
                context.Template.setObjectPropertyValue("ElementProperties", elementProperties);
            }
            elementProperties["OrderNumber"] = newOrderNumber.ToString();
            elementProperties["StmtOrderNumber"] = newStmtOrderNumber.ToString();
        }
    }



}
