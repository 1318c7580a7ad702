/*
 * Draws a note shape: a rectangle whose top-right corner is cut off by a 16-pixel diagonal, with a
 * small triangle showing the folded flap. calcGeometry turns the bounds into three point arrays
 * kept in fields, and the paint methods read only those arrays. calcGeometry must therefore run on
 * the current bounds before any of them.
 */
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for NoteFigure.
	/// </summary>
	public class NoteFigure : AbstractFigure
	{	
		public override void calcGeometry(Rectangle bounds)
		{
			// For bounds (0,0,100,60) the outline is (0,0), (84,0), (100,16), (100,60), (0,60).
			Point[] all = new Point[]
							{
								new Point(bounds.Left, bounds.Top),
								new Point(bounds.Right-16, bounds.Top),
								new Point(bounds.Right, bounds.Top+16),
								new Point(bounds.Right, bounds.Bottom),
								new Point(bounds.Left, bounds.Bottom),
							}; 
			poly = all;
			
			// Fold triangle from the top end of the cut, down to one pixel inside the inner
			// corner, and across to the lower end of the cut.
			points = new Point[]
					{
						new Point(poly[1].X, poly[1].Y),
						new Point(poly[1].X-1, poly[1].Y+16-1),
						new Point(poly[2].X, poly[2].Y)
					};

			// Shadow strip under the fold, reaching a few pixels past the triangle's inner corner.
			shad = new Point[]
					{
						new Point(poly[1].X, poly[1].Y+1),
						new Point(poly[1].X, poly[1].Y+16+3),
						new Point(poly[2].X-1, poly[2].Y)
					};
		}

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int shadowDistance = style.ShadowDistance;
			// Each outline point is shifted right and down by ShadowDistance.
			Point[] sdw = new Point[]
							{
								new Point(poly[0].X+shadowDistance, poly[0].Y+shadowDistance),
								new Point(poly[1].X+shadowDistance, poly[1].Y+shadowDistance),
								new Point(poly[2].X+shadowDistance, poly[2].Y+shadowDistance),
								new Point(poly[3].X+shadowDistance, poly[3].Y+shadowDistance),
								new Point(poly[4].X+shadowDistance, poly[4].Y+shadowDistance)
							};
			g.FillPolygon( ShadowBrush, sdw);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillPolygon( BackgroundBrush, poly);
				
			// The fold shadow is filled between the outline fill and the fold fill, so the fold
			// triangle covers most of it.
			if(style.NeedDropShadow)
			{
				g.FillPolygon( ShadowBrush, shad);
			}			
			g.FillPolygon( BackgroundBrush, points);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawPolygon(BorderPen, points);
			g.DrawPolygon(BorderPen, poly);		
		}

		public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
		{
			// Only the top grows, by the 16-pixel fold size, so content stays below the cut
			// corner.
			return new Insets(oldInsets.top+16, oldInsets.left, oldInsets.bottom, oldInsets.right);
		}

		#region data
		private Point[] poly;
		private Point[] points;
		private Point[] shad;
		#endregion
	}
}
