/*
 * Shows a bar-chart file as a read-only IDE document. Open reads the file through BarChartReader.
 * GetControl then builds a BarGraphEx once and fills it with one series for the metric and one bar
 * per subject. OnFileChanged repeats the read and refill on the live control, and export copies
 * the control's model into a BarDeviceContext.
 */
using System;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.QAui.Chart.Model;
using Elrevia.Together.QAui.Chart.ui;
using Elrevia.Together.InternalAPI.Undo;
using System.Windows.Forms;

namespace Elrevia.Together.QAui.MetricView
{
	internal class BarChartDocument : ChartDocument
	{
		private Control control;
		private BarChartReader barReader;
		private bool isReaded;
		private BarGraphEx barGraphEx;

		internal BarChartDocument(string fileName, QADocumentManager manager) : base(fileName, manager)
		{}

		public override string Type
		{
			get
			{
				return "bar";
			}
		}

		/// <summary>
		/// On first open, myOpened is set even when the read returns false, but isReaded stays
		/// false and GetControl returns null. An exception from the reader leaves both unset.
		/// </summary>
		public override void Open()
		{
			try
			{
				barReader = new BarChartReader(FileName);
				if (barReader.ReadDocument())
				{
					isReaded = true;
				}

				myOpened = true;
			}
			catch(Exception e)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, e);
			}
		}

		public override void OnFileChanged()
		{
			if (barGraphEx != null)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
					Tracer.Trace(Tracer.INFO, "Update Bar Graph: " + FileName);

				try
				{
					BarChartReader reader = new BarChartReader(FileName);
					if (reader.ReadDocument())
					{
						barReader = reader;
						FillModel();
						barGraphEx.Invalidate();
					}
				}
				catch(Exception e)
				{
					if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
						Tracer.Trace(Tracer.ERROR, e);
				}
			}
		}

		/// <summary>
		/// Every bar gets the same lower and upper limits, since the file stores one pair per
		/// metric.
		/// </summary>
		private void FillModel()
		{
			if (barGraphEx != null)
			{
				Series series = new Series(barReader.MetricID, barReader.MetricName);

				for (int i = 0; i < barReader.Count; i ++)
				{
					series.addDot(barReader.GetSubject(i), barReader.GetSubjectFQN(i),
						barReader.GetResult(i), barReader.LowerLimit, barReader.UpperLimit);
				}

				ChartSeries cs = new ChartSeries(barReader.MetricID, series);
				barGraphEx.Model = cs;
			}
		}
		public override Control GetControl()
		{
			// The control is built only once and only after a successful read. If building fails,
			// a label with the "bar.show.error" text is shown and kept instead.
			if (control == null && isReaded)
			{
				try
				{
					barGraphEx = new BarGraphEx();
					//
					// barGraphEx
					//
					barGraphEx.BackColor = System.Drawing.Color.White;
					barGraphEx.Dock = System.Windows.Forms.DockStyle.Fill;
					barGraphEx.Location = new System.Drawing.Point(0, 0);
					barGraphEx.Name = "barGraphEx";
					barGraphEx.Size = new System.Drawing.Size(292, 260);
					barGraphEx.TabIndex = 0;
					FillModel();
					control = barGraphEx;
				}
				catch(Exception e)
				{
					if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
						Tracer.Trace(Tracer.ERROR, e);
					Label label = new Label();
					label.Dock = DockStyle.Fill;
					label.Text = QAResources.GetString("bar.show.error");
					control = label;
				}
			}

			return control;
		}

		/// <summary>
		/// Needs GetControl to have built barGraphEx first.
		/// </summary>
		public override DeviceContext CreateDeviceContext()
		{
			return new BarDeviceContext(barGraphEx, Name);
		}
	}
}
