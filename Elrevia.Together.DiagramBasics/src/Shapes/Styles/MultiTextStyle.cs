/*
 * Inner node style whose font is two points smaller than its base size.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class MultiTextStyle : InnerNodeStyle
	{
		public MultiTextStyle() {
			FontSizeDiffPT = -2f;
		}
	}
}
