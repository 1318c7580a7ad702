/*
 * Orders AuditItem objects by Name using culture-aware String.CompareTo. Any pair that are not
 * both AuditItems counts as equal.
 */
namespace Elrevia.Together.QAui.Core.Registry 
{
	using System;
	using System.Collections;
    
	// Sorts audit items by name.
	public class AuditItemComparer:IComparer {
		public int Compare(object x, object y)
		{
      AuditItem xItem = x as AuditItem;
      AuditItem yItem = y as AuditItem;
      if (xItem != null && yItem != null) {
        string xName = xItem.Name;
        string yName = yItem.Name;
			  return xName.CompareTo(yName);
      }
			return 0;
		}
	}
}
