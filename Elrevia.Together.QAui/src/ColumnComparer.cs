/*
 * Orders audit tree items by the sort key of one column, and direction multiplies the result, so 1
 * sorts ascending and -1 descending.
 */
using System;
using System.Collections;

internal class ColumnComparer : IComparer
{
	private int column;

	private int direction;

	public ColumnComparer(int col, int direction)
	{
		this.column = col;
		this.direction = direction;
	}

	public int Compare(object x, object y)
	{
		AuditTreeItem obj = x as AuditTreeItem;
		AuditTreeItem obj2 = y as AuditTreeItem;
		if (obj != null && obj2 != null)
		{
			IComparable item = null;
			IComparable item2 = null;
			// Items with a single display string always compare on column 0.
			if (obj.SubItemCount() == 1)
			{
				item = obj.GetSortValue(0);
			}
			else
			{
				item = obj.GetSortValue(this.column);
			}
			if (obj2.SubItemCount() == 1)
			{
				item2 = obj2.GetSortValue(0);
			}
			else
			{
				item2 = obj2.GetSortValue(this.column);
			}
			// A null key on either side makes the pair equal, as does CompareTo returning 0.
			if (item != null && item2 != null)
			{
				int num = item.CompareTo(item2);
				if (num > 0)
				{
					return this.direction;
				}
				if (num < 0)
				{
					return -this.direction;
				}
			}
			return 0;
		}
		// Objects that are not tree items fall back to hash code order, again scaled by direction.
		if (x.GetHashCode() > y.GetHashCode())
		{
			return this.direction;
		}
		if (x.GetHashCode() < y.GetHashCode())
		{
			return -this.direction;
		}
		return 0;
	}
}
