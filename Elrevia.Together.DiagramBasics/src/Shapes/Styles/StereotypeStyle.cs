/*
 * Inner node style whose font is two points smaller than its base size.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class StereotypeStyle : InnerNodeStyle
	{
		public StereotypeStyle() {
			FontSizeDiffPT = -2f;
		}
	}
}
