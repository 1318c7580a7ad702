/*
 * Dragging a statement changes only its shape's location. moveElements adds the drag shift in
 * data[0] to the node shape's current location and writes the result back. Because canCreateNode
 * always returns false and cutAndPasteElements is empty, the base drag tool has no path to
 * reparent the statement or change its model element.
 */
using System.Drawing;

using Elrevia.Together.DiagramBasics.Tool;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramInteraction.Tool
{
    /// <summary>
    /// When dragging a statement, only its shape is moved; the statement is never moved to another parent.
    /// </summary>
    public class StatementDragTool : NodeDragTool {
        protected override void moveElements(object[] data) {
            IDiagramNode diagNode = Elements[0] as IDiagramNode;
            Point actualLocation = diagNode.NodeShape.Location;
            Point shift = (Point) data[0];
            // Both axes are shifted, so a shape at (10, 40) dragged by (0, 15) ends at (10, 55).
            Point newLocation = new Point(actualLocation.X + shift.X, actualLocation.Y + shift.Y);

            ((INodeShape)diagNode.Shape).Location = newLocation;
        }

        protected override bool canCreateNode(Entity newParent) { return false; }

        protected override void cutAndPasteElements(object[] data) {}
    }
}
