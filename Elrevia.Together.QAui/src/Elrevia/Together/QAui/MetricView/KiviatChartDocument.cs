/*
 * Shows a kiviat (radar) chart file as a read-only IDE document. Open reads it through
 * KiviatChartReader. GetControl builds a KiviatChart once and fills it with one series for the
 * subject and one dot per metric, each with its own limits. OnFileChanged re-reads and refills the
 * live chart, and export copies the model into a KiviatDeviceContext.
 */
using System;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.QAui.Chart.Model;
using Elrevia.Together.QAui.Chart.ui;
using Elrevia.Together.InternalAPI.Undo;
using System.Windows.Forms;

namespace Elrevia.Together.QAui.MetricView
{
	internal class KiviatChartDocument : ChartDocument
	{
		private Control control;
		private KiviatChartReader kiviatReader;
		private bool isReaded;
		private KiviatChart kiviatChart;

		internal KiviatChartDocument(string fileName, QADocumentManager manager) : base(fileName, manager)
		{}

		public override string Type
		{
			get
			{
				return "kiviat";
			}
		}

		/// <summary>
		/// myOpened is set even when the read fails, while isReaded turns true only on success. An
		/// exception from the reader leaves both unset.
		/// </summary>
		public override void Open()
		{
			try
			{
				kiviatReader = new KiviatChartReader(FileName);
				if (kiviatReader.ReadDocument())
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

		/// <summary>
		/// Does nothing until GetControl has built the chart. After that it re-reads the file,
		/// rebuilds the model and invalidates the control so it repaints.
		/// </summary>
		public override void OnFileChanged()
		{
			if (kiviatChart != null)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.INFO)
					Tracer.Trace(Tracer.INFO, "Update Bar Graph: " + FileName);

				try
				{
					KiviatChartReader reader = new KiviatChartReader(FileName);
					if (reader.ReadDocument())
					{
						kiviatReader = reader;
						FillModel();
						kiviatChart.Invalidate();
					}
				}
				catch(Exception e)
				{
					if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
						Tracer.Trace(Tracer.ERROR, e);
				}
			}
		}

		private void FillModel()
		{
			if (kiviatChart != null)
			{
				Series series = new Series(kiviatReader.Subject, kiviatReader.SubjectFQN);

				for (int i = 0; i < kiviatReader.Count; i ++)
				{
					series.addDot(kiviatReader.GetMetricID(i), kiviatReader.GetMetricName(i),
						kiviatReader.GetResult(i), kiviatReader.GetLowerLimit(i), kiviatReader.GetUpperLimit(i));
				}

				ChartSeries cs = new ChartSeries(kiviatReader.Subject, series);
				kiviatChart.Model = cs;
			}
		}
		/// <summary>
		/// The control is built once and only after a successful read; otherwise this returns null.
		/// A failure while building leaves a label with the "kiviat.show.error" text in its place.
		/// </summary>
		public override Control GetControl()
		{
			if (control == null && isReaded)
			{
				try
				{
					kiviatChart = new KiviatChart();
					//
					// kiviatChart
					//
					kiviatChart.BackColor = System.Drawing.Color.White;
					kiviatChart.Dock = System.Windows.Forms.DockStyle.Fill;
					kiviatChart.Location = new System.Drawing.Point(0, 0);
					kiviatChart.Name = "kiviatChart";
					kiviatChart.Size = new System.Drawing.Size(292, 260);
					kiviatChart.TabIndex = 0;
					FillModel();
					control = kiviatChart;
				}
				catch(Exception e)
				{
					if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
						Tracer.Trace(Tracer.ERROR, e);
					Label label = new Label();
					label.Dock = DockStyle.Fill;
					label.Text = QAResources.GetString("kiviat.show.error");
					control = label;
				}
			}

			return control;
		}

		/// <summary>
		/// Requires kiviatChart to have been built by GetControl.
		/// </summary>
		public override DeviceContext CreateDeviceContext()
		{
			return new KiviatDeviceContext(kiviatChart, Name);
		}
	}
}
