/*
 * Style for use without a parent: sets Arial 10 pt regular, a white background, black foreground,
 * a border and a partly transparent black shadow three pixels away.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class DefaultDiagramStyle : AbstractShapeStyle
	{
		public DefaultDiagramStyle() {
			setFontPT("Arial", 10, FontStyle.Regular);
			BackgroundColor = Color.White;
			ForegroundColor = Color.Black;
			ShadowDistance = 3;
			NeedDropShadow = true;
			ShadowColor = Color.FromArgb(70,0,0,0);
			NeedDrawBorder = true;
		}
	}
}
