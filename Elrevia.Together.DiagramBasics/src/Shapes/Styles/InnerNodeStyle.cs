/*
 * Style with a local Transparent background, so its background no longer follows the default
 * style.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class InnerNodeStyle : AbstractShapeStyle
	{
		public InnerNodeStyle() {
			BackgroundColor = Color.Transparent;
		}
	}
}
