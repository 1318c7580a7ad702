/*
 * Keeps a two-way map between audit tree items and their ListViewItem rows. It owns the column
 * model, whose widths are carried over from a previous model when one is given.
 */
namespace Elrevia.Together.QAui.Core.ListModel {
  using System.Windows.Forms;
  using System.Collections;

  using com.elrevia.velbero.core;
  using com.elrevia.velbero.core.audit;

  internal class AuditListModel
  {
    private ColumnModel columnModel;
    
    internal AuditListModel(AuditListModel old) {
      if (old != null) {
          columnModel = new ColumnModel(old.ColumnModel);
      }
      else {
          columnModel = new ColumnModel(null);
      }
    }
    
    private Hashtable audut2list = new Hashtable();
    private Hashtable list2audit = new Hashtable();
    
    public ColumnModel ColumnModel {
        get { return columnModel; }
    }

    /// <summary>
    /// Replacing an item's row also removes the old row from the reverse map, so GetAuditItem
    /// returns null for the stale ListViewItem.
    /// </summary>
    public void Add(AuditListItem item, ListViewItem lvi) {
        ListViewItem oldListViewItem = audut2list[item] as ListViewItem;
        audut2list[item] = lvi;
        if (oldListViewItem != null ) {
            list2audit.Remove(oldListViewItem);
        }
        list2audit[lvi] = item;
    }
    
    public AuditListItem GetAuditItem(ListViewItem lvi) {
        return list2audit[lvi] as AuditListItem;
    }
    
    public ListViewItem GetListItem(AuditListItem item) {
        return audut2list[item] as ListViewItem;
    }
  }
}
