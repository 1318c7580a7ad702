/*
 * Style with no local overrides; once a default style is set, each property reads it.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class TopElementStyle : AbstractShapeStyle
	{
		public TopElementStyle() {
		}
	}
}
