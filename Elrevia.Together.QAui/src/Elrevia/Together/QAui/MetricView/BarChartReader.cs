/*
 * Loads a bar-chart XML file into arrays that the chart document then reads back by index.
 * ReadDocument must run and return true before any getter is used, since the arrays stay null
 * until then. The file holds one Chart element with the metric and its limits, and one node
 * element per subject with its name, full name and value.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System;
    using System.IO;
	using Elrevia.Together.InternalAPI.Util.XmlUtil;

	internal class BarChartReader : BarChartDataProvider
	{
		private string fileName;
		private string metricID;
		private string metricName;
		private int lower;
		private int upper;
		private int [] results;
		private string [] subjects;
		private string [] subjectFQNs;

		internal BarChartReader(string fileName)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Returns false for a missing file, no Chart element or no node elements. A non-numeric
		/// limit or value makes Int32.Parse throw out of this method.
		/// </summary>
		public bool ReadDocument()
		{
            if (!File.Exists(fileName))
			{
				return false;
			}

			XDocument doc = new XDocument(fileName, "root", "UTF-8");
			XDocNodes nodes = doc.Root.GetChilds("Chart");

			if (nodes.Count == 0)
			{
				return false;
			}

			// Only the first Chart element is read, and missing attributes fall back to the
			// placeholder defaults or 0.
			XDocNode chart = nodes[0];
			metricID = chart.GetAttribute("name", "Metric id?");
			metricName = chart.GetAttribute("fullName", "Metric name?");
			lower = Int32.Parse(chart.GetAttribute("lower", "0"));
			upper = Int32.Parse(chart.GetAttribute("upper", "0"));
			nodes = doc.Root.GetChilds("node");

			if (nodes.Count == 0)
			{
				return false;
			}

			results = new int [nodes.Count];
			subjects = new string [nodes.Count];
			subjectFQNs = new string [nodes.Count];

			for (int i = 0; i < nodes.Count; i ++)
			{
				XDocNode node = nodes[i];
                subjects[i] = node.GetAttribute("name", "Subject Name?");
				subjectFQNs[i] = node.GetAttribute("fullName", "Subject FQN?");
				results[i] = Int32.Parse(node.GetAttribute("value", "0"));
			}

			return true;
		}

		public string MetricID
		{
			get
			{
				return metricID;
			}
		}

		public string MetricName
		{
			get
			{
				return metricName;
			}
		}

		public int LowerLimit
		{
			get
			{
				return lower;
			}
		}

		public int UpperLimit
		{
			get
			{
				return upper;
			}
		}

		public int Count
		{
			get
			{
				return results.Length;
			}
		}

		public string GetSubject(int i)
		{
			return subjects[i];
		}

		public string GetSubjectFQN(int i)
		{
			return subjectFQNs[i];
		}

		public int GetResult(int i)
		{
			return results[i];
		}
	}
}
