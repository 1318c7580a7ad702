/*
 * Represents one row of the audit result tree: an audit message, its display strings, its children
 * and its expand state. Its ListViewItem is held in the shared AuditListModel, not in the item
 * itself. Every constructor binds a fresh row, and the message constructor recursively builds
 * children from sub-messages. Adding children, sorting and state changes update row icons so the
 * tree shape shows in a flat list, while SharedPath and WriteXml walk the subtree to compute a
 * common path and to export messages as nested audit elements.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.OpenAPI3.Config;
using com.elrevia.velbero.core.plugin.audit;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class AuditTreeItem
{
	private const PluginConfigDirectory DocsBaseDirectory = (PluginConfigDirectory)7;

	/// <summary>
	/// One display string per column, in ColumnSet order; these also serve as sort values when
	/// there is no message.
	/// </summary>
	private string[] subItems;

	private AuditListModel model;

	private com.elrevia.velbero.core.plugin.audit.IAuditMessage message;

	private ArrayList children = new ArrayList();

	private AuditTreeItem parent;

	private Elrevia.Together.QAui.Core.ListModel.ItemState state;

	/// <summary>
	/// Maps each analyzer id to its chosen documentation locale suffix; it is shared by all items,
	/// so the file check for an id runs once.
	/// </summary>
	private static Hashtable localeCache = new Hashtable();

	/// <summary>
	/// Indices into the list view's image list: root, collapsed parent, expanded parent, non-last
	/// child and last child.
	/// </summary>
	private static int rootImageIndex = 0;

	private static int collapsedImageIndex = 1;

	private static int expandedImageIndex = 2;

	private static int childImageIndex = 3;

	private static int lastChildImageIndex = 4;

	/// <summary>
	/// Builds a leaf row from ready-made strings with no message, so sorting uses these strings and
	/// WriteXml writes nothing.
	/// </summary>
	public AuditTreeItem(string[] subItem, AuditListModel model)
	{
		this.subItems = subItem;
		this.model = model;
		this.model.Bind(this, new ListViewItem(this.subItems, AuditTreeItem.rootImageIndex));
		this.state = Elrevia.Together.QAui.Core.ListModel.ItemState.LEAF;
	}

	/// <summary>
	/// Shares the other item's string array and message but not its children, parent or state, and
	/// binds a new row in the given model.
	/// </summary>
	public AuditTreeItem(AuditTreeItem item, AuditListModel model)
	{
		this.subItems = item.subItems;
		this.model = model;
		this.message = item.Message();
		this.model.Bind(this, new ListViewItem(this.subItems, AuditTreeItem.rootImageIndex));
		this.state = Elrevia.Together.QAui.Core.ListModel.ItemState.LEAF;
	}

	public AuditTreeItem(com.elrevia.velbero.core.plugin.audit.IAuditMessage message, AuditListModel model)
	{
		// Cell text is computed once here from the columns and is not updated later.
		this.subItems = model.Columns().GetNames(message);
		this.model = model;
		this.message = message;
		this.model.Bind(this, new ListViewItem(this.subItems, AuditTreeItem.rootImageIndex));
		this.state = Elrevia.Together.QAui.Core.ListModel.ItemState.LEAF;
		// Each sub-message becomes a child, and AddChild gives this row the collapsed icon.
		foreach (com.elrevia.velbero.core.plugin.audit.IAuditMessage current in message.getSubMessages())
		{
			AuditTreeItem item = new AuditTreeItem(current, this.model);
			this.AddChild(item);
		}
	}

	/// <summary>
	/// Returns this message's file path or, when the item has children, the character prefix shared
	/// by that path and the children's non-empty shared paths. An empty own path is replaced by the
	/// first child's non-empty path. Without a message the result is empty.
	/// </summary>
	public string SharedPath()
	{
		if (this.Message() != null)
		{
			string text = null;
			if (this.Message().getPosition() != null)
			{
				text = this.Message().getPosition().getFilePath();
			}
			if (text == null)
			{
				text = "";
			}
			if (this.ChildCount() > 0)
			{
				int num = 0;
				if (text.Length == 0)
				{
					for (int i = 0; i < this.ChildCount(); i++)
					{
						string text2 = this.GetChild(i).SharedPath();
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
				}
				for (int i = num; i < this.ChildCount(); i++)
				{
					string text2 = this.GetChild(i).SharedPath();
					if (text2 != null && text2.Length > 0)
					{
						// Same prefix rule as the listener's CommonDirectory, but the result is
						// not cut back to a separator.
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
			}
			return text;
		}
		return "";
	}

	public AuditListModel Model()
	{
		return this.model;
	}

	public int ChildCount()
	{
		return this.children.Count;
	}

	public int SubItemCount()
	{
		return this.subItems.Length;
	}

	public string GetSubItem(int column)
	{
		return this.subItems[column];
	}

	public IComparable GetSortValue(int column)
	{
		// Items without a message sort by their display string; otherwise the column supplies a
		// typed key, e.g. the line number as an int.
		if (this.Message() == null)
		{
			return this.subItems[column];
		}
		return this.model.Columns().GetColumn(column).GetValue(this.Message());
	}

	public AuditTreeItem GetChild(int n)
	{
		return this.children[n] as AuditTreeItem;
	}

	public void AddChild(AuditTreeItem item)
	{
		item.parent = this;
		this.children.Add(item);
		// Adding any child marks this row as a collapsed parent and recomputes the child icons, so
		// only the newest child shows the last-child icon.
		this.model.FindView(this).ImageIndex = AuditTreeItem.collapsedImageIndex;
		for (int i = 0; i < this.ChildCount(); i++)
		{
			this.model.FindView(this.GetChild(i)).ImageIndex = (i < this.ChildCount() - 1) ? AuditTreeItem.childImageIndex : AuditTreeItem.lastChildImageIndex;
		}
	}

	public Elrevia.Together.QAui.Core.ListModel.ItemState State()
	{
		return this.state;
	}

	public void State(Elrevia.Together.QAui.Core.ListModel.ItemState value)
	{
		// Changing to LEAF replaces the row with a new ListViewItem that uses the root or child
		// icon, while COLLAPSED and EXPANDED only change the icon of the existing row. After a
		// change to LEAF, callers holding the old row must look it up again.
		if (this.state != value)
		{
			this.state = value;
			if (this.state == Elrevia.Together.QAui.Core.ListModel.ItemState.LEAF)
			{
				if (this.parent == null)
				{
					this.model.Bind(this, new ListViewItem(this.subItems, AuditTreeItem.rootImageIndex));
					return;
				}
				this.model.Bind(this, new ListViewItem(this.subItems, AuditTreeItem.childImageIndex));
				return;
			}
			else
			{
				if (this.state == Elrevia.Together.QAui.Core.ListModel.ItemState.COLLAPSED)
				{
					this.model.FindView(this).ImageIndex = AuditTreeItem.collapsedImageIndex;
					return;
				}
				if (this.state == Elrevia.Together.QAui.Core.ListModel.ItemState.EXPANDED)
				{
					this.model.FindView(this).ImageIndex = AuditTreeItem.expandedImageIndex;
					return;
				}
			}
		}
	}

	public void Sort(int column, int direction)
	{
		if (this.ChildCount() > 0)
		{
			for (int i = 0; i < this.ChildCount(); i++)
			{
				AuditTreeItem child = this.GetChild(i);
				child.Sort(column, direction);
			}
			// After sorting, child icons are reassigned, since the last-child icon must follow
			// whichever child now ends the list.
			this.children.Sort(new ColumnComparer(column, direction));
			for (int i = 0; i < this.ChildCount(); i++)
			{
				this.model.FindView(this.GetChild(i)).ImageIndex = (i < this.ChildCount() - 1) ? AuditTreeItem.childImageIndex : AuditTreeItem.lastChildImageIndex;
			}
		}
	}

	public com.elrevia.velbero.core.plugin.audit.IAuditMessage Message()
	{
		return this.message;
	}

	/// <summary>
	/// Adds an "audit" element under parent with attributes for analyzer id, message, severity,
	/// resource, url, line and documentation locale, then one nested element per child. Each
	/// attribute is read inside its own try, so a failing accessor only leaves out that attribute.
	/// Returns null and writes nothing when there is no message.
	/// </summary>
	public Elrevia.Together.InternalAPI.Util.XmlUtil.XDocNode WriteXml(Elrevia.Together.InternalAPI.Util.XmlUtil.XDocNode parent, string baseURL)
	{
		if (this.Message() == null)
		{
			return null;
		}
		Elrevia.Together.InternalAPI.Util.XmlUtil.XDocNode xDocNode = parent.AddNode("audit");
		string text = null;
		try
		{
			if (this.Message().getAnalyzer() != null)
			{
				text = this.Message().getAnalyzer().getId();
				xDocNode.SetAttribute("id", text);
			}
		}
		catch (Exception)
		{
		}
		try
		{
			xDocNode.SetAttribute("message", this.Message().getMessage());
		}
		catch (Exception)
		{
		}
		try
		{
			xDocNode.SetAttribute("severity", "" + this.Message().getSeverity());
		}
		catch (Exception)
		{
		}
		try
		{
			if (this.Message().getPosition() != null)
			{
				xDocNode.SetAttribute("resource", this.Message().getPosition().getScope().getName());
			}
		}
		catch (Exception)
		{
		}
		try
		{
			string text2 = null;
			if (this.Message().getPosition() != null)
			{
				text2 = this.Message().getPosition().getFilePath();
			}
			if (text2 == null)
			{
				text2 = "";
			}
			// Paths longer than baseURL have that many characters cut off the front, e.g. baseURL
			// "C:/p/" with "C:/p/src/A.java" gives "src/A.java"; the two prefixes are not
			// compared.
			if (baseURL.Length > 0 && text2.Length > baseURL.Length)
			{
				xDocNode.SetAttribute("url", text2.Substring(baseURL.Length));
			}
			else
			{
				xDocNode.SetAttribute("url", text2);
			}
		}
		catch (Exception)
		{
		}
		try
		{
			// Negative start lines are treated as no line, and the attribute is left out.
			if (this.Message().getPosition() != null && this.Message().getPosition().getStartLine() >= 0)
			{
				xDocNode.SetAttribute("line", "" + this.Message().getPosition().getStartLine());
			}
		}
		catch (Exception)
		{
		}
		// The locale attribute needs an analyzer id; a cached id reuses the earlier result without
		// touching the file system.
		if (text != null)
		{
			if (AuditTreeItem.localeCache.ContainsKey(text))
			{
				xDocNode.SetAttribute("locale", AuditTreeItem.localeCache[text] as string);
			}
			else
			{
				// Looks for a documentation file named after the analyzer id plus the current
				// culture's two-letter language, e.g. id "abc" under German gives "abc.de.html";
				// if the file is absent, the locale is empty.
				string text3 = PluginConfigAccess.getInstance().getDirectory(AuditTreeItem.DocsBaseDirectory) + "\\docs\\" + text;
				CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
				string twoLetterISOLanguageName = currentCulture.TwoLetterISOLanguageName;
				if (File.Exists(text3 + "." + twoLetterISOLanguageName + ".html"))
				{
					xDocNode.SetAttribute("locale", "." + twoLetterISOLanguageName);
					AuditTreeItem.localeCache[text] = "." + twoLetterISOLanguageName;
				}
				else
				{
					xDocNode.SetAttribute("locale", "");
					AuditTreeItem.localeCache[text] = "";
				}
			}
		}
		for (int i = 0; i < this.ChildCount(); i++)
		{
			this.GetChild(i).WriteXml(xDocNode, baseURL);
		}
		return xDocNode;
	}
}
