/*
 * Inner node style whose font is three points smaller than its base size.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class ExplanationStyle : InnerNodeStyle
	{
		public ExplanationStyle() {
			FontSizeDiffPT = -3f;
		}
	}
}
