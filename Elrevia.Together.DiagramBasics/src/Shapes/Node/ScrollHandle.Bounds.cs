using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public partial class ScrollHandle
	{
		/// <summary>
		/// Splits the strip into the up button at the top, the down button at the bottom and the
		/// knob between them, sized and placed in proportion to the visible part of the content.
		/// </summary>
		private void calculateBounds()
		{
			Rectangle strip = DisplayBox;
			upButton = new Rectangle(strip.X, strip.Y + Y_ARROW_MARGIN, SCROLL_BT_WIDTH, SCROLL_BT_HEIGHT);
			downButton = new Rectangle(strip.X, strip.Bottom - SCROLL_BT_HEIGHT - Y_ARROW_MARGIN, SCROLL_BT_WIDTH, SCROLL_BT_HEIGHT);
			int track = downButton.Y - upButton.Bottom;
			int content = Math.Max(1, SOwner.ContentBox.Height);
			coefficent = (float)track / content;
			int knobHeight = Math.Max(4, Math.Min(track, (int)(strip.Height * coefficent)));
			int knobY = upButton.Bottom + (int)(SOwner.Offset * coefficent);
			knobButton = new Rectangle(strip.X, Math.Min(knobY, downButton.Y - knobHeight), SCROLL_BT_WIDTH, knobHeight);
		}
	}
}
