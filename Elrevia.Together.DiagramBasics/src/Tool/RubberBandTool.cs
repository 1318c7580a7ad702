/*
 * Draws a dashed black XOR rectangle while the mouse drags from the anchor. Each drag first
 * redraws selectedArea to erase the previous rectangle, then draws from the anchor to the pointer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Tool
{
	/// <summary>
	/// Tool that draws a dashed rubber band rectangle while the mouse is dragged.
	/// </summary>
	public partial class RubberBandTool : BaseTool
	{
		private Rectangle selectedArea;
		private Pen rubberBand;

		public RubberBandTool(string toolType) : base()
		{
			rubberBand = new Pen(Color.Black);
			rubberBand.DashStyle = DashStyle.Dash;
		}

		public override void MouseDown(MouseEventArgs evt)
		{
			base.MouseDown(evt);
			RubberBand(Anchor, Anchor);
		}

		public override void MouseDrag(MouseEventArgs evt)
		{
			base.MouseDrag(evt);
			EraseRubberBand();
			RubberBand(Anchor, new Point(evt.X, evt.Y));		
		}

		public override void MouseUp(MouseEventArgs evt)
		{
			base.MouseUp(evt);
			// deactivate erases the last rectangle with the same XOR redraw, so selectedArea must
			// still hold that rectangle.
			deactivate();
		}
		
		public override void deactivate()
		{
			Activatable = false;
			EraseRubberBand();
		}		

		protected void EraseRubberBand()
		{
			DrawXORRectangle(selectedArea);
		}
		
		private void DrawXORRectangle(Rectangle aArea)
		{
			DiagramView.DiagramGraphics.DrawXORRectangle(rubberBand, aArea);
		}
		
		// To avoid irrelevant changing of selectedArea.
		protected Rectangle SelectedArea 
		{
			get 
			{
				return selectedArea;
			}
		}
	}
}
