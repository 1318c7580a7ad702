/*
 * Keeps the selected area, and on a scroll redraws the band to the shifted point.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Tool
{
	public partial class BaseSelectAreaTool
	{
		protected void UpdateSelectionArea()
		{
			selectionArea = SelectedArea;
		}

		public virtual void OnScroll(Point location, Point delta)
		{
			// Example: location (10,20) with delta (5,-3) gives (15,17).
			LastPoint = new Point(location.X + delta.X, location.Y + delta.Y);
			EraseRubberBand();
			RubberBand(Anchor, LastPoint);
		}
	}
}
