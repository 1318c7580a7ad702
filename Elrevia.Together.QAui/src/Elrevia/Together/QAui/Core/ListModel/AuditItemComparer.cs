/*
 * Orders audit list items by one column for sorting. Direction is returned when the left value is
 * greater and its negation when it is smaller, so 1 sorts ascending and -1 descending. Items with
 * a single column are compared by their only column, whatever col asks for; objects that are not
 * items fall back to hash codes, and missing values or errors count as equal.
 */
using System;
using System.Collections;
using Elrevia.Together.QAui.Core.ListModel;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane.Filter;
using Elrevia.Together.OpenAPI3.InternalAPI.IDECore.MessagePane.Filter;
using Elrevia.Together.OpenAPI3.ModelElement;

namespace Elrevia.Together.QAui.Core.ListModel
{
	/// <summary>
	/// Compares audit list items by the given column in the given direction.
	/// </summary>
	internal class AuditItemComparer : IComparer
	{
		private int col;
		private int direction;

		internal AuditItemComparer (int col, int direction) {
			this.col = col;
			this.direction = direction;
		}

		public int Compare(object x, object y) {
			AuditListItem item1 = x as AuditListItem;
			AuditListItem item2 = y as AuditListItem;
			if (item1 == null || item2 == null) {
				if (x.GetHashCode() > y.GetHashCode()) {
					return direction;
				}
				if (x.GetHashCode() < y.GetHashCode()) {
					return -direction;
				}
				return 0;
			}
			try {
				IComparable val1 = null;
				IComparable val2 = null;

				if (item1.Columns == 1) {
					val1 = item1.GetValue(0);
				} else {
					val1 = item1.GetValue(col);
				}
				if (item2.Columns == 1) {
					val2 = item2.GetValue(0);
				} else {
					val2 = item2.GetValue(col);
				}
				// A null value on either side leaves the result at 0.
				if (val1 != null && val2 != null) {
					int result = val1.CompareTo(val2);
					if (result > 0) {
						return direction;
					}
					if (result < 0) {
						return -direction;
					}
				}
			} catch (Exception exc) {
				// Failures while reading or comparing values are traced at debug level and treated
				// as equal.
				if(Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.DEBUG) Tracer.Trace(Tracer.DEBUG, exc);
			}
			return 0;
		}
	}
}
