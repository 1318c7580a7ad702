/*
 * Inner node style with a CornflowerBlue selection background and white selection text instead of
 * mirroring the normal colours.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class InnerElementStyle : InnerNodeStyle
	{
		public InnerElementStyle() {
			SelectionBackgroundColor = Color.CornflowerBlue;
			SelectionForegroundColor = Color.White;
		}
	}
}
