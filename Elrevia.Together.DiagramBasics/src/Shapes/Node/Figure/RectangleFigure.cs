/*
 * Plain rectangle figure whose shadow and border can each be switched off; the background is
 * always filled.
 */
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for RectangleFigure.
	/// </summary>
	public class RectangleFigure : AbstractFigure
	{
		public RectangleFigure() : base() {}
		/// <summary>
		/// Both flags default to true, so the parameterless constructor draws both border and
		/// shadow.
		/// </summary>
		public RectangleFigure(bool drawBorder, bool drawShadow) : base()
		{
			mdBorder = drawBorder;
			mdShadow = drawShadow;
		}
		#region AbstractFigure members
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			if(!mdShadow)
				return;

			int shadowDistance = style.ShadowDistance;
			// The shadow is the bounds moved right and down by ShadowDistance, at the same size.
			g.FillRectangle( ShadowBrush, bounds.X + shadowDistance, bounds.Y + shadowDistance, bounds.Width, bounds.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillRectangle( BackgroundBrush, bounds);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			if(!mdBorder)
				return;

			g.DrawRectangle( BorderPen, bounds);
		}
		#endregion
		#region data
		private bool mdBorder = true;
		private bool mdShadow = true;
		#endregion
	}
}
