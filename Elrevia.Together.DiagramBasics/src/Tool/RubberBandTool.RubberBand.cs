using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Tool
{
	public partial class RubberBandTool
	{
		/// <summary>
		/// Draws the band spanned by the two corners, in either drag direction, and keeps it as the
		/// selected area.
		/// </summary>
		protected void RubberBand(Point anchor, Point point)
		{
			selectedArea = Rectangle.FromLTRB(Math.Min(anchor.X, point.X), Math.Min(anchor.Y, point.Y),
			                                  Math.Max(anchor.X, point.X), Math.Max(anchor.Y, point.Y));
			DrawXORRectangle(selectedArea);
		}
	}
}
