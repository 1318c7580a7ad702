/*
 * Figure made of two rectangles, ip and tail, each shadowed, filled and outlined in turn. Their
 * positions come only from those fields, not from the bounds passed to the paint methods.
 */
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	/// <summary>
	/// Summary description for TabFigure.
	/// </summary>
	public partial class TabFigure : AbstractFigure
	{
		public TabFigure() : base(){ }
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			// Both shadows move right and down by the same ShadowDistance.
			int shadowDistance = style.ShadowDistance;
			g.FillRectangle( ShadowBrush, ip.X + shadowDistance, ip.Y + shadowDistance, ip.Width, ip.Height);
			g.FillRectangle( ShadowBrush, tail.X + shadowDistance, tail.Y + shadowDistance, tail.Width, tail.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillRectangle( BackgroundBrush, ip);
			g.FillRectangle( BackgroundBrush, tail);
			
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawRectangle( BorderPen, ip);
			g.DrawRectangle( BorderPen, tail);
		}
		public override Insets correctInsets(Insets oldInsets, Size size,
										  bool forContent)
		{
			// In both cases the top inset grows by tabInt, 20 pixels by default, and the other
			// sides stay unchanged.
			if(forContent)
			{
				return new Insets(oldInsets.top+tabInt, oldInsets.left, oldInsets.bottom, oldInsets.right);				
			}
			else 
				return new Insets(oldInsets.top+tabInt, oldInsets.left, oldInsets.bottom, oldInsets.right);				
		}
		#region data
		private Rectangle ip = new Rectangle(); // inner pocket
		private Rectangle tail = new Rectangle(); // tail
		private int tabInt = 20;
		#endregion
	}
}
