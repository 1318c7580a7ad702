/*
 * Holds the metric table's column layout: each metric id's column index and the metrics in column
 * order. setupHeader replaces all three collections together. Until it runs, MetricCount is 0 and
 * the lookups fail on null collections.
 */
namespace Elrevia.Together.QAui.Core.TreeModel {
	using System.Collections;
	using com.elrevia.velbero.core;
	using com.elrevia.velbero.core.metric;	
	
	internal class MetricTreeModel {
		private Hashtable m_htMetrics;
		private Hashtable m_htPositions;
		private ArrayList m_arrMetrics;

		internal MetricTreeModel ( MetricTreeModel old ) {
		}

		internal void setupHeader(ArrayList list, Hashtable metrics) {
			m_htMetrics	= new Hashtable();
			m_htPositions	= new Hashtable();
			m_arrMetrics = new ArrayList();
			for ( int i = 0; i < list.Count; i ++ ) {
				string		key		= list[i] as string;
				IMetric		metric	= metrics[key] as IMetric;
				
				m_htMetrics[key]	= metric;
				// The position is the id's index in the list it is given, e.g. ["CC","LOC"] maps
				// CC to 0 and LOC to 1.
				m_htPositions[key]	= i;
				m_arrMetrics.Add(metric);
			}
		}

		internal int getMetricPosition(string metricId) {
			return (int)m_htPositions[metricId];
		}

		internal IMetric getMetric(int i) {
			return m_arrMetrics[i] as IMetric;
		}

		internal int MetricCount {
			get {
				if (m_arrMetrics == null) return 0;
				else return m_arrMetrics.Count;
			}
		}
	}
}
