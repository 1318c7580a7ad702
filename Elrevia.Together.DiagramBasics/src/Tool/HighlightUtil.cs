/*
 * Static helpers that keep at most one node highlighted through a caller's ref variable.
 * highlightNode sets the Cross cursor when a node is present and the No cursor when there is none.
 * addHighlidht and removeHighlidht do nothing when given a null node or shape.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Tool
{

	public class HighlightUtil
	{
		public static void  addHighlidht(IDiagramView diagram, IDiagramNode node)
		{
			if (node != null)
			{
				IShape shape = node.Shape;
				if (shape != null)
				{
					System.Drawing.Rectangle shapeBounds = shape.DisplayBox;
					// A shape that cannot be moved is highlighted across its container's full
					// width, keeping its own Y and height. Example: a shape at (30,40,20,10) in a
					// container at (10,0,100,200) gets (10,40,100,10) before getHighlightBounds.
					if (!shape.Movable)
					{
						IDiagramNode container = node.ContainerHolder;
						if (container != null && container.NodeShape != null)
						{
							System.Drawing.Rectangle containerBounds = container.NodeShape.DisplayBox;
							shapeBounds = new System.Drawing.Rectangle(containerBounds.X, shapeBounds.Y, containerBounds.Width, shapeBounds.Height);
						}
					}
					diagram.addHighlight(shape, shape.getHighlightBounds(shapeBounds));
				}
			}
		}
		
		public static void  removeHighlidht(IDiagramView diagram, IDiagramNode node)
		{
			if (node != null)
			{
				IElementNodeShape shape = node.NodeShape;
				if (shape != null) 
                {
					diagram.removeHighlight(shape);
				}
			}
		}

		public static void  highlightNode(IDiagramView diagram, IDiagramNode node, ref IDiagramNode destNode)
		{
			if (node != null)
			{
				// Nodes are compared by EntityId, so another node object for the same entity keeps
				// the current highlight and does not change the cursor.
				if (destNode == null || node.EntityId != destNode.EntityId)
				{
					HighlightUtil.removeHighlidht(diagram, destNode);
					destNode = node;
					HighlightUtil.addHighlidht(diagram, destNode);
					diagram.Cursor = System.Windows.Forms.Cursors.Cross;
				}
			}
			else
			{
				diagram.Cursor = System.Windows.Forms.Cursors.No;
				if (destNode != null)
				{
					HighlightUtil.removeHighlidht(diagram, destNode);
					destNode = null;
				}
			}
		}
	}
}
