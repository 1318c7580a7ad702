/*
 * Colours each bar by comparing its value with the item's limits, and draws the limits as vertical
 * lines over the finished bar chart. Painting of the base chart and the limit lines is wrapped, so
 * any exception is traced and not rethrown.
 */
using System.Windows.Forms;

namespace Elrevia.Together.QAui.Chart.ui
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Elrevia.Together.QAui.Chart.Model;

	internal class BarGraphEx:BarChart
	{
		private readonly System.Drawing.Color COLOR_LOW  = System.Drawing.Color.DeepSkyBlue;
		private readonly System.Drawing.Color COLOR_HIGH = System.Drawing.Color.Coral;
		private readonly System.Drawing.Color COLOR_NORM = System.Drawing.Color.LightGreen;

		internal BarGraphEx():base()
		{
		}
		
		protected internal override System.Drawing.Color getBarPaint(int point, double val)
		{
			ChartSeries series = Model;
			double lower = series.getLowerLimit(point);
			double upper = series.getUpperLimit(point);
			// A limit of 0, including a negative one clamped by ChartSeries, disables that check.
			// The lower check wins, and both checks are inclusive: limits 10 and 20 colour 10
			// blue, 15 green and 20 coral.
			if (lower > 0 && val <= lower)
			{
				return COLOR_LOW;
			}
			if (upper > 0 && val >= upper)
			{
				return COLOR_HIGH;
			}
			return COLOR_NORM;
		}
		
		protected internal override string formatValue(int point)
		{
			double val = Model.getValue(point);
			return "" + (int) val;
		}

		// Graph methods:
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pea)
		{
		    try
			{
				base.OnPaint(pea);
				paintLimits(pea);
			}
			catch (System.Exception e)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
				{
					Tracer.Trace(Tracer.ERROR, e);
				}
			}
		}
		
		private void paintLimits(System.Windows.Forms.PaintEventArgs pea)
		{
			// Each item's lower and upper limit is drawn as a line through the full plot height at
			// the limit's x, lower lines first, after the bars so the lines stay visible.
			for (int i = 0; i < Model.NumPoints; i++)
			{
				double lower = Model.getLowerLimit(i);
				int i1 = xChartToScreen(lower);
			    using (Pen p = new Pen(COLOR_LOW, 1f))
			    pea.Graphics.DrawLine
			        (p, i1, getChartRect().Y + AutoScrollPosition.Y, i1,
			         getChartRect().Y + getChartRect().Height - 1 + AutoScrollPosition.Y);
			}
			for (int i = 0; i < Model.NumPoints; i++)
			{
				double upper = Model.getUpperLimit(i);
				int i2 = xChartToScreen(upper);
				using (Pen p = new Pen(COLOR_HIGH, 1f))
				pea.Graphics.DrawLine(p, i2, getChartRect().Y + AutoScrollPosition.Y, i2,
				             getChartRect().Y + getChartRect().Height - 1 + AutoScrollPosition.Y);
			}
		}
	}
}
