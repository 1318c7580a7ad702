/*
 * Inner node style with local bold font style, still inheriting font name and size.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles
{
	public class NameStyle : InnerNodeStyle
	{
		public NameStyle() {
			FontStyle = FontStyle.Bold;
		}
	}
}
