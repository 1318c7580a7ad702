/*
 * Receives log messages and turns each audit message into a tree of AuditTreeItem rows bound to
 * the shared list model, keeping the top-level items in arrival order. It also answers view
 * queries: the directory shared by all items' paths, the flattened list of rows that are visible
 * given each item's expand state, and recursive sorting by column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class AuditLogListener : com.elrevia.velbero.core.ILogListener
{
	private AuditListModel model;

	private ArrayList items = new ArrayList();

	public AuditLogListener(AuditListModel model)
	{
		this.model = model;
	}

	public AuditListModel Model()
	{
		return this.model;
	}

	public int ItemCount()
	{
		return this.items.Count;
	}

	public string CommonDirectory()
	{
		// Finds the first item with a non-empty shared path, then shrinks it to the character
		// prefix it has in common with every later non-empty path; items with empty paths are
		// ignored.
		if (this.ItemCount() > 0)
		{
			string text = "";
			int num = 0;
			for (int i = 0; i < this.ItemCount(); i++)
			{
				string text2 = this.GetItem(i).SharedPath();
				if (text2 != null && text2.Length > 0)
				{
					text = text2;
					num = i + 1;
					break;
				}
			}
			if (text.Length == 0)
			{
				return "";
			}
			for (int i = num; i < this.ItemCount(); i++)
			{
				string text2 = this.GetItem(i).SharedPath();
				if (text2 != null && text2.Length > 0)
				{
					// Cuts at the first differing character or at the end of the shorter path,
					// e.g. "C:/a/bc/x" and "C:/a/bd/y" give "C:/a/b".
					for (int j = 0; j < text.Length; j++)
					{
						if (j < text2.Length)
						{
							if (text[j] == text2[j])
							{
								continue;
							}
							text = text.Substring(0, j);
						}
						else
						{
							text = text.Substring(0, j);
						}
						break;
					}
				}
			}
			// The prefix may end partway through a name, so it is trimmed back to just after its
			// last separator; backslashes count as separators, but the returned text keeps them.
			// In the example, "C:/a/b" becomes "C:/a/". A separator only at index 0 gives an empty
			// result.
			int num2 = text.Replace("\\", "/").LastIndexOf("/");
			if (num2 > 0)
			{
				return text.Substring(0, num2 + 1);
			}
		}
		return "";
	}

	public AuditTreeItem GetItem(int no)
	{
		return this.items[no] as AuditTreeItem;
	}

	public void AddItem(AuditTreeItem itemModel)
	{
		this.items.Add(itemModel);
	}

	public ArrayList GetVisibleItems()
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < this.ItemCount(); i++)
		{
			this.CollectVisible(arrayList, this.GetItem(i));
		}
		return arrayList;
	}

	/// <summary>
	/// Children are sorted depth-first before the top-level list, so every level follows the same
	/// column and direction.
	/// </summary>
	public void Sort(int column, int direction)
	{
		for (int i = 0; i < this.ItemCount(); i++)
		{
			AuditTreeItem item = this.GetItem(i);
			item.Sort(column, direction);
		}
		this.items.Sort(new ColumnComparer(column, direction));
	}

	private void CollectVisible(ArrayList list, AuditTreeItem item)
	{
		// Adds the item's row, and adds its children's rows only when it is expanded, so collapsed
		// subtrees are skipped in display order.
		list.Add(this.model.FindView(item));
		if (item.ChildCount() > 0 && item.State() == Elrevia.Together.QAui.Core.ListModel.ItemState.EXPANDED)
		{
			for (int i = 0; i < item.ChildCount(); i++)
			{
				this.CollectVisible(list, item.GetChild(i));
			}
		}
	}

	public void receive(com.elrevia.velbero.core.IMessage message)
	{
		// Non-audit messages are ignored; the new item's constructor builds and binds rows for the
		// whole sub-message tree.
		if (message is com.elrevia.velbero.core.plugin.audit.IAuditMessage)
		{
			com.elrevia.velbero.core.plugin.audit.IAuditMessage message2 = message as com.elrevia.velbero.core.plugin.audit.IAuditMessage;
			AuditTreeItem item = new AuditTreeItem(message2, this.model);
			this.items.Add(item);
		}
	}
}
