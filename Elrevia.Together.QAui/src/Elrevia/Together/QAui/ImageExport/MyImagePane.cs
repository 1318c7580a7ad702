/*
 * A Panel set to paint itself entirely in WM_PAINT with double buffering, which cuts flicker.
 */
namespace Elrevia.Together.QAui.ImageExport
{
	using System.Windows.Forms;

	internal class MyImagePane : Panel
	{
		internal MyImagePane()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
