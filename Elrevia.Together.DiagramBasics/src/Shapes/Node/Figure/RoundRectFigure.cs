/*
 * Rectangle with corners rounded to a 10-pixel radius, held as one GraphicsPath that calcGeometry
 * rebuilds from the bounds. Background and border fill and stroke that stored path, so they depend
 * on calcGeometry having run. Only paintShadow builds the path on demand when it is still null.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for RoundRectFigure.
	/// </summary>
	public class RoundRectFigure : AbstractFigure
	{
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int shadowDistance = style.ShadowDistance;
			if(thePath == null)
				calcGeometry(bounds);
			
			// The stored path is copied point by point, with every point shifted by
			// ShadowDistance, so the stored path itself is not moved. The temporary copy is
			// disposed after the fill.
			PointF[] srcPoints = thePath.PathPoints;
			PointF[] arr = new PointF[thePath.PointCount];
			for(int i=0; i<arr.Length; i++)
			{
				PointF p = srcPoints[i];
				p = new PointF(p.X+shadowDistance, p.Y+shadowDistance);
				arr[i] = p;
			}
			using(GraphicsPath gp = new GraphicsPath(arr, thePath.PathTypes))
				g.FillPath(ShadowBrush, gp);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillPath(BackgroundBrush, thePath);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawPath(BorderPen, thePath);
		}

		public override void calcGeometry(Rectangle bounds)
		{
			// The old path is disposed before it is replaced, because GraphicsPath holds native
			// resources.
			if(thePath != null)
				thePath.Dispose();
			thePath = new GraphicsPath();
			
			// Each corner is a 90-degree arc in a 20 by 20 square. For bounds (0,0,100,50) the
			// top-left arc lies in (0,0,20,20), and the top edge then runs from x 10 to x 90.
			thePath.AddArc(bounds.Left, bounds.Top, 20, 20, 180.0f, 90.0f);
			thePath.AddLine(bounds.Left+10, bounds.Top, bounds.Right-10, bounds.Top);
         
			thePath.AddArc(bounds.Right-20, bounds.Top, 20, 20, -90.0f, 90.0f);
			thePath.AddLine(bounds.Right, bounds.Top+10, bounds.Right, bounds.Bottom-10);

			thePath.AddArc(bounds.Right-20, bounds.Bottom-20, 20, 20, 0.0f, 90.0f);
			thePath.AddLine(bounds.Left+10, bounds.Bottom, bounds.Right-10, bounds.Bottom);

			thePath.AddArc(bounds.Left, bounds.Bottom-20, 20, 20, 90.0f, 90.0f);				
			thePath.AddLine(bounds.Left, bounds.Top+10, bounds.Left, bounds.Bottom-10);
				
		}
		/// <summary>Each side grows by the corner radius, which keeps text out of the rounded corners.</summary>
		public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
		{
			return new Insets(oldInsets.top, oldInsets.left + 10, oldInsets.bottom, oldInsets.right + 10);
		}
		#region data members
		private GraphicsPath thePath;
		#endregion
	}
}
