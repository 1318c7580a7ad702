/*
 * Holds the column set and a two-way map between audit tree items and the ListViewItem rows that
 * display them. Building a model from an old one carries the old column widths into the new
 * ColumnSet, and Bind keeps both maps consistent when an item gets a new row.
 */
using System.Collections;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class AuditListModel
{
	private ColumnSet columns;

	private Hashtable itemViews = new Hashtable();

	private Hashtable viewItems = new Hashtable();

	public AuditListModel(AuditListModel old)
	{
		if (old != null)
		{
			this.columns = new ColumnSet(old.Columns());
		}
		else
		{
			this.columns = new ColumnSet(null);
		}
	}

	public ColumnSet Columns()
	{
		return this.columns;
	}

	public void Bind(AuditTreeItem item, ListViewItem listViewItem)
	{
		// Removing the previous row's reverse entry stops FindItem from resolving a stale
		// ListViewItem to this item.
		ListViewItem listViewItem2 = this.itemViews[item] as ListViewItem;
		this.itemViews[item] = listViewItem;
		if (listViewItem2 != null)
		{
			this.viewItems.Remove(listViewItem2);
		}
		this.viewItems[listViewItem] = item;
	}

	public AuditTreeItem FindItem(ListViewItem listViewItem)
	{
		return this.viewItems[listViewItem] as AuditTreeItem;
	}

	public ListViewItem FindView(AuditTreeItem item)
	{
		return this.itemViews[item] as ListViewItem;
	}
}
