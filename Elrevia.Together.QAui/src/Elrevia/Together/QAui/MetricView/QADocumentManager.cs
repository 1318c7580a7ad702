/*
 * Keeps the open metric chart documents by file name and creates the document for a chart file
 * when the IDE asks for one: the "type" of the file's Chart node picks a kiviat or a bar chart.
 */
namespace Elrevia.Together.QAui.MetricView
{
	using System.Collections;
	using Elrevia.Together.InternalAPI.Diagram;
	using Elrevia.Together.InternalAPI.QA;
	using Elrevia.Together.InternalAPI.Util.XmlUtil;

	internal class QADocumentManager : IQADocumentManager
	{
		private Hashtable documents = new Hashtable();

		public IDiagramDocument getDocument(string fileName)
		{
			ChartDocument document = documents[fileName] as ChartDocument;
			if (document == null)
			{
				XDocNodes charts = new XDocument(fileName, "root", "UTF-8").Root.GetChilds("Chart");
				string type = charts.Count > 0 ? charts[0].GetAttribute("type") : null;
				if ("kiviat".Equals(type))
					document = new KiviatChartDocument(fileName, this);
				else if ("bar".Equals(type))
					document = new BarChartDocument(fileName, this);
				if (document != null)
					putDocument(fileName, document);
			}
			return document;
		}

		internal void putDocument(string fileName, ChartDocument document)
		{
			documents[fileName] = document;
		}

		internal void removeDocument(string fileName)
		{
			documents.Remove(fileName);
		}
	}
}
