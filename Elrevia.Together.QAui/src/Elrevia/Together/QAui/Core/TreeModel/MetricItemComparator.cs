/*
 * Orders rows of the metric ListView. Column 0 sorts by subject qualified name, and column n sorts
 * by the value of metric n-1. The direction value is returned for "greater" and negated for
 * "less", so its sign sets ascending or descending order. Equal metric values fall back to name
 * order. Rows that are not ListViewItems or lack a MetricTreeItem tag are ordered by hash code.
 * Any exception is traced and the pair is treated as equal.
 */
namespace Elrevia.Together.QAui.Core.TreeModel {

	using System;
	using System.Collections;
	using System.Windows.Forms;
	
	using com.elrevia.velbero.core.metric;

	internal class MetricItemComparator : IComparer {

		private int col;
		private int direction;
		
		internal MetricItemComparator(int col, int direction) {
			this.col = col;
			this.direction = direction;
		}

		#region Compare Method
		public int Compare(Object x, Object y)
		{
			try {
				ListViewItem    lvx = x as ListViewItem;
				ListViewItem    lvy = y as ListViewItem;
				
				if (lvx == null || lvy == null)  {
					// This gives a consistent but arbitrary order. A null argument throws here,
					// and the catch below turns that into 0.
					if (x.GetHashCode() > y.GetHashCode()) return direction;
					else if (x.GetHashCode() < y.GetHashCode()) return -direction;
					else return 0;
				}
				
				MetricTreeItem first = (lvx.Tag as MetricTreeItem);   
				MetricTreeItem second = (lvy.Tag as MetricTreeItem);  
				
				if (first == null || second == null) {
					if (x.GetHashCode() > y.GetHashCode()) return direction;
					else if (x.GetHashCode() < y.GetHashCode()) return -direction;
					else return 0;
				}
						
				IComparable firstValue = null;
				IComparable secondValue = null;
								
				if (col == 0) {
					firstValue = first.SubjectFQN;
					secondValue = second.SubjectFQN;
				} else {
					IMetricResult firstRes = first.getMetricResult(col - 1);
					if (firstRes != null) {
						firstValue = (IComparable)firstRes.getValue();	
					} else firstValue = (IComparable)((Object)(-2));
						
					IMetricResult secondRes = second.getMetricResult(col - 1);
					if (secondRes != null) {
						secondValue = (IComparable)secondRes.getValue();	
					} else secondValue = (IComparable)((Object)(-2));
				}
				
				int n;
				if (firstValue != null && secondValue != null) {
					n = firstValue.CompareTo(secondValue);
					if (n > 0) return direction;
					else if (n < 0) return -direction;
					else {
						// For a metric column, a tie on value is broken by qualified name, so rows
						// with equal values keep a stable order.
						if (col > 0) {
							// use FQN sorting
							firstValue = first.SubjectFQN;
							secondValue = second.SubjectFQN;
							if (firstValue != null && secondValue != null) {
								n = firstValue.CompareTo(secondValue);
								if (n > 0) return direction;
								else if (n < 0) return -direction;
							}
						}
					}
				}
			} catch (Exception exc) {
				if (Tracer.Debug && (Tracer.MIN_LEVEL >= Tracer.DEBUG))
					Tracer.Trace(Tracer.DEBUG, exc);
			}
			// Reached for equal values, null names or a caught exception, all of which count as
			// equal.
			return 0;
		}
		#endregion
	}
}
