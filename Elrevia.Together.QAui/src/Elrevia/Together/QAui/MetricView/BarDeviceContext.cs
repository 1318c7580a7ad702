/*
 * Gives image export a separate BarGraphEx that shares the on-screen chart's model. It is sized to
 * the sample's default size and named after the document. paint scales only the width by the zoom,
 * draws, then restores the size; the height is fixed, as CanSetHeight reports.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using Elrevia.Together.DrawingSurface;
	using Elrevia.Together.DrawingSurface.Util;
	using Elrevia.Together.QAui.Chart.Model;
	using Elrevia.Together.QAui.Chart.ui;

	internal class BarDeviceContext : DeviceContext
	{
		private BarGraphEx bar;

		internal BarDeviceContext(BarGraphEx sample, string name)
		{
			bar = new BarGraphEx();
			//
			// barGraphEx
			//
			bar.BackColor = System.Drawing.Color.White;
			bar.Dock = System.Windows.Forms.DockStyle.Fill;
			bar.Location = new System.Drawing.Point(0, 0);
			bar.Name = name;
			bar.Size = sample.getDefaultSize();
			bar.TabIndex = 0;
			bar.Model = sample.Model;
		}

		public System.Drawing.Size Size
		{
			get
			{
				return bar.Size;
			}
		}

		public bool CanSetWidth
		{
			get
			{
				return true;
			}
		}

		public bool CanSetHeight
		{
			get
			{
				return false;
			}
		}

		public void paint(Graphics g, PaintOptions dpo)
		{
			Size curSize = bar.Size;
			bar.Size = new Size(ZoomHelper.roundScale(curSize.Width, dpo.Zoom), curSize.Height);
			bar.update(g);
			// Restoring the size keeps the next paint from scaling an already scaled width.
			bar.Size = curSize;
		}

		public string Name
		{
			get
			{
				return bar.Name;
			}
		}
	}
}
