using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// misc methods that relate to operations on Windows Forms controls
/// </summary>
internal class ControlRefresher
{
	private ControlRefresher()
	{
	}

	/// <summary>
	/// Force to repaint a control
	/// </summary>
	public static void ForceRepaint(Control c)
	{
		// Changing the size and changing it back forces a relayout, in addition to the Invalidate.
		Size size = c.Size;
		c.Size = new Size(size.Width+1, size.Height);
		c.Size = size;
		c.Invalidate();
	}
}
