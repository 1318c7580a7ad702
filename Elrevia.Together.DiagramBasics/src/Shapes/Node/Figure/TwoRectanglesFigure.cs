/*
 * Figure of two rectangles, r1 and r2, that are filled and shadowed alike. r2 gets a full outline,
 * while r1 gets only a partial one.
 */
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for TwoRectanglesFigure.
	/// </summary>
	public class TwoRectanglesFigure : AbstractFigure
	{
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int shadowDistance = style.ShadowDistance;
			g.FillRectangle( ShadowBrush, r1.X + shadowDistance, r1.Y + shadowDistance, r1.Width, r1.Height);
			g.FillRectangle( ShadowBrush, r2.X + shadowDistance, r2.Y + shadowDistance, r2.Width, r2.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillRectangle( BackgroundBrush, r1);
			g.FillRectangle( BackgroundBrush, r2);			
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			// Outline of r1: the left edge runs only off pixels down from its top, the top and
			// right edges are drawn in full, and the bottom edge runs only off pixels in from its
			// right. The rest of r1 is left unstroked.
			g.DrawLine( BorderPen, r1.X, r1.Y, r1.X, r1.Y + off);
			g.DrawLine( BorderPen, r1.X, r1.Y, r1.Right, r1.Y);
			g.DrawLine( BorderPen, r1.Right, r1.Y, r1.Right , r1.Bottom);
			g.DrawLine( BorderPen, r1.Right, r1.Bottom, r1.Right-off,r1.Bottom);
			g.DrawRectangle( BorderPen, r2);
		}
		
		public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
		{
			// The top and right insets grow by off, 3 by default, the same amount used for the
			// partial edges.
			return new Insets(oldInsets.top+off, oldInsets.left, oldInsets.bottom, oldInsets.right+off);
		}

		#region data
		private int off = 3;
		private Rectangle r1;
		private Rectangle r2;
		#endregion
	}
}
