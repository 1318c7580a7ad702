/*
 * A text shape that fills its box. Instead of using fixed text metrics, it picks the largest pixel
 * font whose measured width fits the current box. It then draws the text in that font, aligned
 * horizontally and centered vertically. Its size hints let a layout stretch or shrink it freely
 * unless sizes were set explicitly.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Style;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class ScalableTextShape : TextShape
	{
		public ScalableTextShape()
		{
		}

        public override Size getPreferredSize(int width)
		{
			if (preferredSize.IsEmpty)
			{
				// A width of 0 asks for the text's natural size; any other width returns the
				// maximum, so the shape takes all the space offered.
				if (width == 0)
				{
					return base.getPreferredSize(0);
				}
				else
				{
					return new Size(MAX_SIZE_W, MAX_SIZE_H);
				}
			}
			else
			{
				return preferredSize;
			}
		}

		public override Size getMinimumSize(int width)
		{
			if (minimumSize.IsEmpty)
			{
				// With no minimum given, the shape may shrink to nothing; getTextFont then bottoms
				// out at a 1 px font.
				return new Size(0, 0);
			}
			else
			{
				return minimumSize;
			}
		}

		/// <summary>
		/// The search starts with a pixel font as tall as the box and shrinks it by 1 px until the
		/// text fits. If no height fits, it stops at a size of 1 px.
		/// </summary>
		private Font getTextFont()
		{
			int height = this.Size.Height;
			Font font = new Font(this.Style.FontName, (float)height, this.Style.FontStyle, GraphicsUnit.Pixel);
			int tw = cGraphics.MeasureString(Text,font).ToSize().Width;
			while ((tw) > this.Size.Width && height > 1)
			{
				height--;
				// Each rejected font is disposed; the caller owns the returned one.
				font.Dispose();
				font = new Font(this.Style.FontName, (float)height, this.Style.FontStyle, GraphicsUnit.Pixel);
				tw = cGraphics.MeasureString(Text,font).ToSize().Width;
			}
			return font;
		}

        protected override void paintSelf(IDiagramGraphics g)
        {
            //draw the shape area
            GeomFigure.paint(g, DisplayBox, this.Style, Selected);
			//draw text

			Font f = getTextFont();

			// Measured with the same font that draws, so the alignment matches what is painted.
			int tw = cGraphics.MeasureString(Text,f).ToSize().Width;
			// Vertical centering: a 40 px box with a 30 px line height gives th = 5.
			int th = (int) ((this.Size.Height - f.GetHeight(cGraphics)) / 2);
			int dx = 0;
			// Example for a 100 px box and 60 px of text: center gives dx 20, right gives 40, and
			// left stays 0.
			if (this.Alignment == CENTER_ALIGNMENT)
			{
				dx = (this.Size.Width - tw)/2;
			}
			else if (this.Alignment == RIGHT_ALIGNMENT)
			{
				dx = (this.Size.Width - tw);
			}

			// The selection color is used only when bit 1 of Mode is clear.
			bool tmpSelected = (this.Selected && ((g.Mode & 1) == 0));

			Color cl = (tmpSelected)?this.Style.SelectionForegroundColor:this.Style.ForegroundColor;
			using (SolidBrush brush = new SolidBrush(cl))
			{
				g.DrawString(Text,f,brush,Location.X + dx, Location.Y + th);
			}
			// Frees the font made by getTextFont once drawing is done.
			f.Dispose();
		}
	}
}
