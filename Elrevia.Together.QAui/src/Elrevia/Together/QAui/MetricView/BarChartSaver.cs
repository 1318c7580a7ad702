/*
 * Writes a set of metric results as a bar-chart XML file that BarChartReader can load.
 * CreateDocument first calls initLimits to pick a subject kind and its limits from the first
 * usable result. It then writes one node per result of that same kind. Any exception is traced,
 * kept in lastError and turned into a false return.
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

	internal class BarChartSaver
	{
		private IMetricResult [] results;
		private int lower;
		private int upper;
		private string type;
		private Exception lastError;

		internal BarChartSaver(IMetricResult [] results)
		{
			this.results = results;
		}

		public bool CreateDocument(string fileName, bool isTemporary)
		{
			lastError = null;

			try
			{
				// An existing file is deleted so the new document starts empty; otherwise the
				// parent folder is created. A name with no backslash makes Substring throw, which
				// ends in a false return.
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
				node.SetAttribute("type", "bar");
				// The metric id and name come from results[0], so the array must be non-empty with
				// a non-null first element.
				node.SetAttribute("name", results[0].getMetric().getDescriptor().getId());
				node.SetAttribute("fullName", results[0].getMetric().getDescriptor().getName());
				
				initLimits();

				node.SetAttribute("lower", "" + lower);
				node.SetAttribute("upper", "" + upper);
				node.SetAttribute("subject", type);

				for (int i = 0; i < results.Length; i ++)
				{
					IMetricResult result = results[i];
					if (result != null && result.getValue() >= 0)
					{
						AptDeclaration decl = result.getSurvey().getSubject();
						// A result is kept only when its subject matches the kind chosen by
						// initLimits: with type "class", only AptClass subjects get a node.
						bool isOk = false;

						if (decl is AptClass)
						{
							isOk = "class".Equals(type);
						}
						else
							if (decl is AptMethod)
						{
							isOk = "method".Equals(type);
						}
						else
						{
							isOk = "namespace".Equals(type);
						}

						if (isOk)
						{
							node = doc.Root.AddNode("node");
							node.SetAttribute("value", "" + result.getValue());
							node.SetAttribute("name", decl.getName());
							node.SetAttribute("fullName", decl.getQualifiedName());
						}
					}
				}
				
				if (doc.Save())
				{
					// The Temporary attribute makes ChartDocument.Close delete the file.
					if (isTemporary)
					{
                        FileInfo info2 = new FileInfo(fileName);
						info2.Attributes |= FileAttributes.Temporary;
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

		/// <summary>
		/// Takes the limits and type from the first non-null result with a non-negative value. For
		/// example, with a null, then a method result of -1, then a class result of 5, it uses the
		/// class limits and "class". If no result qualifies, the fields keep their defaults.
		/// </summary>
		private void initLimits()
		{
			for (int i = 0; i < results.Length; i ++)
			{
				IMetricResult result = results[i];

				if (result != null && result.getValue() >= 0)
				{
					AptDeclaration decl = result.getSurvey().getSubject();

					if (decl is AptClass)
					{
						lower = result.getMetric().getLowerClassLimit();
						upper = result.getMetric().getUpperClassLimit();
						type = "class";
						break;
					}
					else
						if (decl is AptMethod)
					{
						lower = result.getMetric().getLowerMethodLimit();
						upper = result.getMetric().getUpperMethodLimit();
						type = "method";
						break;
					}
					else
					{
						lower = result.getMetric().getLowerPackageLimit();
						upper = result.getMetric().getUpperPackageLimit();
						type = "namespace";
						break;
					}
				}
			}
		}
	}
}
