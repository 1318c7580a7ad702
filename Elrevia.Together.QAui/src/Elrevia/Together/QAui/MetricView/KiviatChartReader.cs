/*
 * Loads a kiviat-chart XML file into parallel arrays indexed by metric. The Chart element names
 * the subject, and each node element carries one metric's id, name, value and its own lower and
 * upper limits. ReadDocument must succeed before Count or any getter is used, since the arrays are
 * only created there.
 */
using System;
using System.IO;
using Elrevia.Together.InternalAPI.Util.XmlUtil;

namespace Elrevia.Together.QAui.MetricView
{
	internal class KiviatChartReader : KiviatChartDataProvider
	{
		private string fileName;
		private string [] metrics;
		private string [] metricNames;
		private int [] lower;
		private int [] upper;
		private int [] results;
		private string subject;
		private string subjectFQN;

		internal KiviatChartReader(string fileName)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Returns false for a missing file, no Chart element or no node elements. A non-numeric
		/// value or limit makes Int32.Parse throw to the caller. Missing text attributes fall back
		/// to placeholder defaults and missing numbers to 0.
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

			XDocNode chart = nodes[0];

			subject = chart.GetAttribute("name", "Subject Name?");
			subjectFQN = chart.GetAttribute("fullName", "Subject FQN?");
			nodes = doc.Root.GetChilds("node");

			if (nodes.Count == 0)
			{
				return false;
			}

			// All five arrays use the node count, so index i describes the same metric in each.
			results = new int [nodes.Count];
			metrics = new string [nodes.Count];
			metricNames = new string [nodes.Count];
			lower = new int [nodes.Count];
			upper = new int [nodes.Count];

			for (int i = 0; i < nodes.Count; i ++)
			{
				XDocNode node = nodes[i];
				metrics[i] = node.GetAttribute("name", "Metric ID?");
				metricNames[i] = node.GetAttribute("fullName", "Metric Name?");
				results[i] = Int32.Parse(node.GetAttribute("value", "0"));
				lower[i] = Int32.Parse(node.GetAttribute("lower", "0"));
				upper[i] = Int32.Parse(node.GetAttribute("upper", "0"));
			}

			return true;
		}

		public string GetMetricID(int i)
		{
			return metrics[i];
		}

		public string GetMetricName(int i)
		{
			return metricNames[i];
		}

		public int GetLowerLimit(int i)
		{
			return lower[i];
		}

		public int GetUpperLimit(int i)
		{
			return upper[i];
		}

		public int Count
		{
			get
			{
				return results.Length;
			}
		}

		public string Subject
		{
			get
			{
				return subject;
			}
		}

		public string SubjectFQN
		{
			get
			{
				return subjectFQN;
			}
		}

		public int GetResult(int i)
		{
			return results[i];
		}
	}
}
