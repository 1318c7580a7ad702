using System.Drawing;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Tool
{
	public partial class BaseCreateLinkTool
	{
		/// <summary>
		/// Pressing the button over a node that may be the link's source starts the link there.
		/// </summary>
		public override void MouseDown(MouseEventArgs evt)
		{
			base.MouseDown(evt);
			HighlightForSource(evt.X, evt.Y);
			if (SourceNode != null && !creationStarted)
			{
				initialPoint = new Point(evt.X, evt.Y);
				AutoScrollEnabled = true;
				startCreation(evt.X, evt.Y);
			}
		}
	}
}
