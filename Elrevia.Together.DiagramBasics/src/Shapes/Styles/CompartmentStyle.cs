/*
 * Inner node style with a font three points smaller, set to italic and underlined.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class CompartmentStyle : InnerNodeStyle
	{
		public CompartmentStyle() {
			FontSizeDiffPT = -3f;
			FontStyle = FontStyle.Italic | FontStyle.Underline;
		}
	}
}
