using System.Drawing;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for EllipseFigure.
	/// </summary>
	public class EllipseFigure : AbstractFigure
	{	
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int shadowDistance = style.ShadowDistance;
			g.FillEllipse( ShadowBrush, bounds.X + shadowDistance, bounds.Y + shadowDistance, bounds.Width, bounds.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillEllipse( BackgroundBrush, bounds);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawEllipse( BorderPen, bounds);
		}

		public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
		{
			double tanPI_8 = 1.4142135623730950488016887242097;
			int dW = 0, dH = 0;
			if(forContent)
			{
				// The factor is the square root of 2: an ellipse through the corners of a w by h
				// box is sqrt2 times wider and taller, rounded up so the content fits again. Content
				// 100x40 with no old insets gives 142x57, so dW 21 and dH 9.
				Size delta = new Size((int)System.Math.Ceiling((size.Width+oldInsets.width )*tanPI_8), (int)System.Math.Ceiling((size.Height+oldInsets.height)*tanPI_8));
				dW = (int)System.Math.Ceiling( (delta.Width - size.Width)/2.0 );
				dH = (int)System.Math.Ceiling( (delta.Height - size.Height)/2.0 );
			} 
			else 
			{			
				// Outer size given: the box inscribed in the ellipse is size/sqrt2, so 141 wide
				// leaves 99 and dW is 21.
				Size delta = new Size((int)(size.Width/tanPI_8), (int)(size.Height/tanPI_8));
				dW = (int)( (size.Width - delta.Width)/2.0 );
				dH = (int)( (size.Height - delta.Height)/2.0 );
			}
			return new Insets( oldInsets.top+dH, oldInsets.left+dW, oldInsets.bottom+dH, oldInsets.right+dW );
		}
		
		public override Point getConnectionPoint(Point fromPoint, Rectangle displayBox)
		{
			// The attach point lies on the oval edge along the angle from the box centre toward
			// fromPoint.
			return Geom.OvalAngleToPoint(displayBox, Geom.PointToAngle(displayBox, fromPoint));			
		}

		public override void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds, Pen hlPen)
		{
			g.DrawEllipse(hlPen, bounds);
		}
	}
}
