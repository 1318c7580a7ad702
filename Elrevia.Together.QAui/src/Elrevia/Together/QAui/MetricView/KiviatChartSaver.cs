/*
 * Writes the metric results of one tree item as a kiviat-chart XML file that KiviatChartReader
 * loads. The file holds a Chart element naming the subject, then one node per usable metric with
 * its value and limits. Errors are traced, stored in lastError and reported as false.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
    using System.IO;
	using Elrevia.Together.InternalAPI.Util.XmlUtil;
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.core.metric;
	using com.elrevia.velbero.apt;
	using Elrevia.Together.QAui.Core.TreeModel;

	internal class KiviatChartSaver
	{
		private MetricTreeItem contextItem;
		private Exception lastError;

		internal KiviatChartSaver(MetricTreeItem contextItem)
		{
			this.contextItem = contextItem;
		}

		public bool CreateDocument(string fileName, bool isTemporary)
		{
			lastError = null;

			try
			{
				// An existing file is deleted; otherwise the parent folder, taken as the text
				// before the last backslash, is created.
				if (File.Exists(fileName))
				{
                    File.Delete(fileName);
				}
				else
				{
					string path = fileName.Substring(0, fileName.LastIndexOf("\\"));
                    if (!Directory.Exists(path))
					{
                        Directory.CreateDirectory(path);
					}
				}

				XDocument doc = new XDocument(fileName, "root", "UTF-8");
				doc.Clear();

				XDocNode node = doc.Root.AddNode("Chart");
				node.SetAttribute("type", "kiviat");
				node.SetAttribute("name", contextItem.Text);
				node.SetAttribute("fullName", contextItem.SubjectFQN);

				for (int i = 0; i < contextItem.MetricCount; i ++)
				{
					IMetricResult result = contextItem.getMetricResult(i);
					if (result != null)
					{
						int lower = result.getLowerLimit();
						int upper = result.getUpperLimit();
						int value = result.getValue();

						// Only non-negative values with an upper limit above 1 are written: value
						// 3 with upper 10 gets a node, while value 3 with upper 1 does not.
						if (value >= 0 && upper > 1)
						{
							node = doc.Root.AddNode("node");
							node.SetAttribute("name", result.getMetric().getDescriptor().getId());
							node.SetAttribute("fullName", result.getMetric().getDescriptor().getName());
							node.SetAttribute("value", "" + value);
							node.SetAttribute("lower", "" + lower);
							node.SetAttribute("upper", "" + upper);
						}
					}
				}
				
				if (doc.Save())
				{
					if (isTemporary)
					{
                        FileInfo info = new FileInfo(fileName);
						info.Attributes |= FileAttributes.Temporary;
						// File.SetAttributes replaces all attributes with Temporary alone, after
						// which ChartDocument.Close will delete the file.
						File.SetAttributes(fileName, FileAttributes.Temporary);
					}

					return true;
				}
			}
			catch(Exception e)
			{
				if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
					Tracer.Trace(Tracer.ERROR, e);
				lastError = e;
			}

			return false;
		}
	}
}
