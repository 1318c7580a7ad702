using System;
using System.Drawing;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	public partial class MessageSTShape
	{
		/// <summary>
		/// The arrow runs length long through the centre of the bounds, turned by Direction
		/// (radians); it starts at its head, where the decoration is drawn.
		/// </summary>
		private void recalculateEndpoints()
		{
			Rectangle rect = getBounds();
			double cx = rect.X + rect.Width / 2.0;
			double cy = rect.Y + rect.Height / 2.0;
			double dx = Math.Cos(direction) * length / 2;
			double dy = Math.Sin(direction) * length / 2;
			start = new Point((int)Math.Round(cx + dx), (int)Math.Round(cy + dy));
			end = new Point((int)Math.Round(cx - dx), (int)Math.Round(cy - dy));
		}
	}

}
