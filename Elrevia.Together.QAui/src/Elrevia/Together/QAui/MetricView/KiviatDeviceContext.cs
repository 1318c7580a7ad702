/*
 * Gives image export its own 400 by 400 KiviatChart that shares the on-screen chart's model and is
 * named after the document. Both width and height can be set. paint scales the whole size by the
 * zoom through ZoomHelper.roundScale and draws into the given Graphics. It then restores the size
 * so repeated paints do not compound the scale.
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

	internal class KiviatDeviceContext : DeviceContext
	{
		private KiviatChart kiviat;

		internal KiviatDeviceContext(KiviatChart sample, string name)
		{
			kiviat = new KiviatChart();
			//
			// kiviatChart
			//
			kiviat.BackColor = System.Drawing.Color.White;
			kiviat.Dock = System.Windows.Forms.DockStyle.Fill;
			kiviat.Location = new System.Drawing.Point(0, 0);
			kiviat.Name = name;
			kiviat.Size = new System.Drawing.Size(400, 400);
			kiviat.TabIndex = 0;
			kiviat.Model = sample.Model;
		}

		public System.Drawing.Size Size
		{
			get
			{
				return kiviat.Size;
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
				return true;
			}
		}

		public void paint(Graphics g, PaintOptions dpo)
		{
			Size curSize = kiviat.Size;
			kiviat.Size = ZoomHelper.roundScale(curSize, dpo.Zoom);
			kiviat.update(g);
			kiviat.Size = curSize;
		}

		public string Name
		{
			get
			{
				return kiviat.Name;
			}
		}
	}
}
