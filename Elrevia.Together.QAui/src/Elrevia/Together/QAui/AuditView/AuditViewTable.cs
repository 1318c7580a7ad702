/*
 * Binds an AuditRunModel's findings to a WinForms list and tree. The constructor and Refresh take
 * runItems from the run; createInitialGroups and groupModel copy those findings, with their direct
 * children, into new AuditListModel and AuditListItems objects, and resetItems redraws the
 * ListView from them. Sorting, expand and collapse, grouping and tree selection each change
 * listModel, listItems or the sort fields and then call resetItems, so those two fields decide
 * what any later action reads. The violation field carries the row picked by a right click, or by
 * the copy loop, to the menu actions. Toolbar state goes out through the EnableButton delegate
 * whenever the run or the delegate changes.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using Elrevia.Together.InternalAPI.UI;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.QAui.Core.ListModel;
using Elrevia.Together.QAui.Core.Registry;
using Elrevia.Together.QAui.Gate;

namespace Elrevia.Together.QAui.AuditView {
/// <summary>
/// Shows the findings of an audit run in a list, with a tree on the left when grouped. Every tree
/// node's Tag holds the AuditListItems of one group, and listModel and listItems always point to the list model
/// now on screen.
/// </summary>
internal class AuditViewTable : System.Windows.Forms.UserControl, IViewQA
{
	private System.Windows.Forms.TreeView tree;
	private System.Windows.Forms.ListView list;
	private System.Windows.Forms.ColumnHeader colDescription;
	private System.Windows.Forms.ColumnHeader colSeverity;
	private System.Windows.Forms.ColumnHeader colResource;
	private System.Windows.Forms.ColumnHeader colLine;
	private System.Windows.Forms.ImageList imageList;
	private System.Windows.Forms.ColumnHeader colFolder;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel listPanel;
	private System.Windows.Forms.ContextMenu contextMenu;
	private AuditRunModel model;
	private AuditListModel listModel;
	private AuditListItems listItems;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Splitter splitter1;
	private AuditListItems runItems;
	private AuditItem root;
	private AuditListItem violation;

	/// <summary>
	/// -1 means no sort yet; after the first header click sortedDir is 1, and each further click on
	/// the same column negates it.
	/// </summary>
	private int sortedColumn = -1;
	private int sortedDir = 0;
		
	/// <summary>
	/// -1 means ungrouped; ActionGroupBy sets the column index and groupedHeader, which labels the
	/// tree's root node.
	/// </summary>
	private int groupedColumn = -1;
	private string groupedHeader = "";

	private static string unGroup = QAResources.GetString("audit.table.group.ungroup");

	private static string showViolationDescription = QAResources.GetString("audit.table.show_description");

	private static string openSource = QAResources.GetString("audit.table.open_source");

	private static string copyToClipboardLabel = QAResources.GetString("audit.table.copy_to_clipboard");

	/// <summary>
	/// Row image indices read by HandleListMouseDown: a row showing index 0 cannot be toggled, 1
	/// marks it collapsed and 2 marks it expanded.
	/// </summary>
	private static int NON_COLLAPSABLE_IMAGE_INDEX = 0;
	private static int COLLAPSED_IMAGE_INDEX = 1;
	private static int EXPANDED_IMAGE_INDEX = 2;
	private EnableButton enableButton;

	//
	// constructors 
	//
	internal AuditViewTable(AuditRunModel model) : base()
	{
		// Fields are bound before InitializeComponent, and resetItems runs only after it, because
		// resetItems needs the ListView and the listModel built by createInitialGroups; the tree
		// starts hidden because nothing is grouped yet.
		this.model = model;
		this.runItems = model.List;
		this.root = model.Root;
		InitializeComponent();
		this.Dock = System.Windows.Forms.DockStyle.Fill;
		createInitialGroups();
		resetItems(true);
		this.tree.Hide();
	}
		
	// Actions
		
	internal void cleanup() 
	{
		this.Dispose(true);
		this.model = null;
		this.listModel = null;
		this.listItems = null;
	}
		
	public void Refresh(CommonRunModel model) 
	{
		// The cast throws InvalidCastException for any CommonRunModel that is not an
		// AuditRunModel.
		this.model = (AuditRunModel)model;
		this.runItems = this.model.List;
		this.root = model.Root;
		// groupModel keeps the current groupedColumn, so an earlier grouping is rebuilt over the
		// new run's items; refreshValue then updates the toolbar for the new item count.
		groupModel();
		refreshValue();
	}

	//
	//
	//
	private void createInitialGroups() 
	{
		// Builds a fresh model and listener and copies each item of runItems with its direct children
		// only; deeper levels are not copied.
		this.listModel = new AuditListModel(this.listModel);
		this.listItems = new AuditListItems(this.listModel);
		for (int i = 0; i < runItems.Count; i++)
		{
			AuditListItem v = runItems[i];
			AuditListItem item = new AuditListItem(v, this.listModel);
			for (int j = 0; j < v.Count; j++)
			{
				item.Add(new AuditListItem(v[j], this.listModel));
			}
			this.listItems.Add(item);
		}
	}

	/// <summary>
	/// Rebuilds columns and rows from listModel and listItems. With b false, the stored sort is not reapplied, so
	/// an expand or collapse keeps the current row order.
	/// </summary>
	private void resetItems(bool b)
	{
		this.list.BeginUpdate();
		// Selection and rows are cleared before the columns, since the column set may differ from
		// the one on screen before.
		this.list.SelectedItems.Clear();
		this.list.Items.Clear();
		this.list.Columns.Clear();

		int i;
		// Columns are taken from listModel because each group's model carries its own column set.
		for (i = 0; i < this.listModel.ColumnModel.Count; i++)
		{
			this.list.Columns.Add(this.listModel.ColumnModel[i].ColumnHeader);
		}
			
		// re-evaluate source vector
		// starte with applying an (optional) sort order onto...
		if (b && this.sortedColumn >= 0)
		{
			// The sort is applied to listItems before its rows are read, so the order chosen by
			// the last header click is kept across regrouping and tree selection.
			this.listItems.Sort(this.sortedColumn, this.sortedDir);
		}
		System.Collections.ArrayList v = this.listItems.GetListViewItems();

		for (i = 0; i < v.Count; i++)
		{
			this.list.Items.Add(v[i] as System.Windows.Forms.ListViewItem);
		}
		this.list.EndUpdate();
	}
		
	/// <summary>
	/// imageList was created inside components, so disposing components also releases it;
	/// base.Dispose runs in both cases.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if( components != null )
				components.Dispose();
		}
		base.Dispose( disposing );
	}
		
	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuditViewTable));
		this.components = new System.ComponentModel.Container();
		this.tree = new System.Windows.Forms.TreeView();
		this.list = new System.Windows.Forms.ListView();
		this.colDescription = new System.Windows.Forms.ColumnHeader();
		this.colSeverity = new System.Windows.Forms.ColumnHeader();
		this.colResource = new System.Windows.Forms.ColumnHeader();
		this.colFolder = new System.Windows.Forms.ColumnHeader();
		this.colLine = new System.Windows.Forms.ColumnHeader();
		this.contextMenu = new System.Windows.Forms.ContextMenu();
		this.imageList = new System.Windows.Forms.ImageList(this.components);
		this.panel1 = new System.Windows.Forms.Panel();
		this.listPanel = new System.Windows.Forms.Panel();
		this.splitter1 = new System.Windows.Forms.Splitter();
		this.panel1.SuspendLayout();
		this.listPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// tree
		// 
		this.tree.AccessibleDescription = resources.GetString("tree.AccessibleDescription");
		this.tree.AccessibleName = resources.GetString("tree.AccessibleName");
		this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tree.Anchor")));
		this.tree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tree.BackgroundImage")));
		this.tree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tree.Dock")));
		this.tree.Enabled = ((bool)(resources.GetObject("tree.Enabled")));
		this.tree.Font = ((System.Drawing.Font)(resources.GetObject("tree.Font")));
		this.tree.HideSelection = false;
		this.tree.ImageIndex = ((int)(resources.GetObject("tree.ImageIndex")));
		this.tree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tree.ImeMode")));
		this.tree.Indent = ((int)(resources.GetObject("tree.Indent")));
		this.tree.ItemHeight = ((int)(resources.GetObject("tree.ItemHeight")));
		this.tree.Location = ((System.Drawing.Point)(resources.GetObject("tree.Location")));
		this.tree.Name = "tree";
		this.tree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tree.RightToLeft")));
		this.tree.SelectedImageIndex = ((int)(resources.GetObject("tree.SelectedImageIndex")));
		this.tree.Size = ((System.Drawing.Size)(resources.GetObject("tree.Size")));
		this.tree.TabIndex = ((int)(resources.GetObject("tree.TabIndex")));
		this.tree.Text = resources.GetString("tree.Text");
		this.tree.Visible = ((bool)(resources.GetObject("tree.Visible")));
		this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.HandleTreeSelected);
		// 
		// list
		// 
		this.list.AccessibleDescription = resources.GetString("list.AccessibleDescription");
		this.list.AccessibleName = resources.GetString("list.AccessibleName");
		this.list.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("list.Alignment")));
		this.list.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("list.Anchor")));
		this.list.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("list.BackgroundImage")));
		this.list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				this.colDescription,
																				this.colSeverity,
																				this.colResource,
																				this.colFolder,
																				this.colLine});
		this.list.ContextMenu = this.contextMenu;
		this.list.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("list.Dock")));
		this.list.Enabled = ((bool)(resources.GetObject("list.Enabled")));
		this.list.Font = ((System.Drawing.Font)(resources.GetObject("list.Font")));
		this.list.FullRowSelect = true;
		this.list.GridLines = true;
		this.list.HideSelection = false;
		this.list.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("list.ImeMode")));
		this.list.LabelWrap = ((bool)(resources.GetObject("list.LabelWrap")));
		this.list.Location = ((System.Drawing.Point)(resources.GetObject("list.Location")));
		this.list.Name = "list";
		this.list.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("list.RightToLeft")));
		this.list.Size = ((System.Drawing.Size)(resources.GetObject("list.Size")));
		this.list.SmallImageList = this.imageList;
		this.list.TabIndex = ((int)(resources.GetObject("list.TabIndex")));
		this.list.Text = resources.GetString("list.Text");
		this.list.View = System.Windows.Forms.View.Details;
		this.list.Visible = ((bool)(resources.GetObject("list.Visible")));
		this.list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleListMouseDown);
		this.list.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleListKeyPress);
		this.list.DoubleClick += new EventHandler(this.ListDoubleClicked);
		this.list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.HandleColumnClicked);
		// 
		// colDescription
		// 
		this.colDescription.Text = resources.GetString("colDescription.Text");
		this.colDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colDescription.TextAlign")));
		this.colDescription.Width = ((int)(resources.GetObject("colDescription.Width")));
		// 
		// colSeverity
		// 
		this.colSeverity.Text = resources.GetString("colSeverity.Text");
		this.colSeverity.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colSeverity.TextAlign")));
		this.colSeverity.Width = ((int)(resources.GetObject("colSeverity.Width")));
		// 
		// colResource
		// 
		this.colResource.Text = resources.GetString("colResource.Text");
		this.colResource.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colResource.TextAlign")));
		this.colResource.Width = ((int)(resources.GetObject("colResource.Width")));
		// 
		// colFolder
		// 
		this.colFolder.Text = resources.GetString("colFolder.Text");
		this.colFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colFolder.TextAlign")));
		this.colFolder.Width = ((int)(resources.GetObject("colFolder.Width")));
		// 
		// colLine
		// 
		this.colLine.Text = resources.GetString("colLine.Text");
		this.colLine.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colLine.TextAlign")));
		this.colLine.Width = ((int)(resources.GetObject("colLine.Width")));
		// 
		// contextMenu
		// 
		this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
		// 
		// imageList
		// 
		this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
		this.imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList.ImageSize")));
		this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// panel1
		// 
		this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
		this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
		this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
		this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
		this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
		this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
		this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
		this.panel1.Controls.Add(this.listPanel);
		this.panel1.Controls.Add(this.splitter1);
		this.panel1.Controls.Add(this.tree);
		this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
		this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
		this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
		this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
		this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
		this.panel1.Name = "panel1";
		this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
		this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
		this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
		this.panel1.Text = resources.GetString("panel1.Text");
		this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
		// 
		// listPanel
		// 
		this.listPanel.AccessibleDescription = resources.GetString("listPanel.AccessibleDescription");
		this.listPanel.AccessibleName = resources.GetString("listPanel.AccessibleName");
		this.listPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listPanel.Anchor")));
		this.listPanel.AutoScroll = ((bool)(resources.GetObject("listPanel.AutoScroll")));
		this.listPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("listPanel.AutoScrollMargin")));
		this.listPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("listPanel.AutoScrollMinSize")));
		this.listPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listPanel.BackgroundImage")));
		this.listPanel.Controls.Add(this.list);
		this.listPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listPanel.Dock")));
		this.listPanel.Enabled = ((bool)(resources.GetObject("listPanel.Enabled")));
		this.listPanel.Font = ((System.Drawing.Font)(resources.GetObject("listPanel.Font")));
		this.listPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listPanel.ImeMode")));
		this.listPanel.Location = ((System.Drawing.Point)(resources.GetObject("listPanel.Location")));
		this.listPanel.Name = "listPanel";
		this.listPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listPanel.RightToLeft")));
		this.listPanel.Size = ((System.Drawing.Size)(resources.GetObject("listPanel.Size")));
		this.listPanel.TabIndex = ((int)(resources.GetObject("listPanel.TabIndex")));
		this.listPanel.Text = resources.GetString("listPanel.Text");
		this.listPanel.Visible = ((bool)(resources.GetObject("listPanel.Visible")));
		// 
		// splitter1
		// 
		this.splitter1.AccessibleDescription = resources.GetString("splitter1.AccessibleDescription");
		this.splitter1.AccessibleName = resources.GetString("splitter1.AccessibleName");
		this.splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter1.Anchor")));
		this.splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter1.BackgroundImage")));
		this.splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter1.Dock")));
		this.splitter1.Enabled = ((bool)(resources.GetObject("splitter1.Enabled")));
		this.splitter1.Font = ((System.Drawing.Font)(resources.GetObject("splitter1.Font")));
		this.splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter1.ImeMode")));
		this.splitter1.Location = ((System.Drawing.Point)(resources.GetObject("splitter1.Location")));
		this.splitter1.MinExtra = ((int)(resources.GetObject("splitter1.MinExtra")));
		this.splitter1.MinSize = ((int)(resources.GetObject("splitter1.MinSize")));
		this.splitter1.Name = "splitter1";
		this.splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter1.RightToLeft")));
		this.splitter1.Size = ((System.Drawing.Size)(resources.GetObject("splitter1.Size")));
		this.splitter1.TabIndex = ((int)(resources.GetObject("splitter1.TabIndex")));
		this.splitter1.TabStop = false;
		this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
		// 
		// AuditViewTable
		// 
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Controls.Add(this.panel1);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "AuditViewTable";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		this.panel1.ResumeLayout(false);
		this.listPanel.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	//
	// event handling
	//
	private void HandleColumnClicked(object sender, System.Windows.Forms.ColumnClickEventArgs e)
	{
		int column = e.Column;
		// Example: clicking column 2 while column 0 is sorted sets sortedColumn 2 and sortedDir 1;
		// clicking column 2 again gives -1, then 1.
		if (this.sortedColumn == column)
		{
			this.sortedDir = - this.sortedDir;
		}
		else
		{
			this.sortedColumn = column;
			this.sortedDir = 1;
		}
		this.list.BeginUpdate();
		this.list.Items.Clear();
		// resetItems(true) reapplies the sort with the new column and direction.
		this.resetItems(true);
		this.list.EndUpdate();
	}

	private void HandleListMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// itm is null when the pointer is not over a row.
		System.Windows.Forms.ListViewItem itm = this.list.GetItemAt(e.X, e.Y);
		if ( e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks == 1 )
		{
			if ( itm != null )
			{
				// Only a single left click left of x = 17 on a row whose image is not index 0
				// toggles that row; any other left click is left to the ListView's own selection.
				if (e.X < 17 && itm.ImageIndex != NON_COLLAPSABLE_IMAGE_INDEX)
				{
					// groups are just in level 0 until now
					AuditListItem vItem = this.listModel.GetAuditItem(this.list.TopItem);
						
					// vItem, the finding at the top of the view before the rebuild, is used below
					// to restore the scroll position.
					this.list.BeginUpdate();
					// expand, collapse in source model..
					// ...important, so we are able to reconstruct the list when resorting
					AuditListItem vSource = this.listModel.GetAuditItem(itm);
					// The new state is stored on the finding rather than on the ListViewItem
					// because resetItems rebuilds every row from the findings; an image other than
					// 1 or 2 changes nothing here.
					if (itm.ImageIndex == EXPANDED_IMAGE_INDEX) 
					{
						// tell the source model that this has been collapsed..
						vSource.State = ItemState.COLLAPSED;							
					} 
					else if (itm.ImageIndex == COLLAPSED_IMAGE_INDEX) 
					{
						// tell the source model that this has been expanded..
						vSource.State = ItemState.EXPANDED;
					}
					this.list.Items.Clear();
					this.resetItems(false);
					// Scrolling to the last row and then back to the remembered row leaves that
					// row at the top, since EnsureVisible scrolls only as far as needed.
					this.list.EnsureVisible(this.list.Items.Count-1);
					this.list.EnsureVisible(this.list.Items.IndexOf(this.listModel.GetListItem(vItem)));
					this.list.EndUpdate();
					return;
				}
			}
		}
		else 
		{
			if ( e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1 ) 
			{
				// The menu is rebuilt on every right click, with the group-by submenu first.
				this.contextMenu.MenuItems.Clear();
					
				VsStyleMenuItem item = this.createGroupMenuItem();
				this.contextMenu.MenuItems.Add(item);
				item.Enabled = true;
					
				if ( itm != null ) 
				{
					// The finding under the pointer is kept in violation for the description, open
					// and copy actions; over empty space violation keeps its earlier value.
					this.violation = this.listModel.GetAuditItem(itm);
					if ((this.violation != null) && 
						( this.violation.AuditMessage != null ) ) 
					{
						item = new Elrevia.Together.InternalAPI.UI.VsStyleMenuItem(showViolationDescription, 
							new System.EventHandler(this.ActionDescription));
						this.contextMenu.MenuItems.Add(item);

						item = new Elrevia.Together.InternalAPI.UI.VsStyleMenuItem(openSource, 
							new System.EventHandler(this.ActionOpenViolation));
						this.contextMenu.MenuItems.Add(item);
					}
				}
				// Copy is offered over any row, or over empty space when more than one row is
				// selected.
				if ( ( this.list.SelectedItems.Count > 1 ) || ( itm != null ) )
				{
					VsStyleMenuItem ctm = new VsStyleMenuItem(copyToClipboardLabel, 
						new System.EventHandler(this.ActionCopyToClipboard));
						this.contextMenu.MenuItems.Add(ctm);
				}
			}
		}
	}

	private void ActionCopyToClipboard(object sender, System.EventArgs e) 
	{
		System.Text.StringBuilder buffer = new System.Text.StringBuilder();
		// With several rows selected, each is loaded into violation and appended in turn;
		// otherwise the row picked by the right click is copied.
		if ( this.list.SelectedItems.Count > 1 )
		{
			for (int i = 0; i < this.list.SelectedItems.Count; i++ )
			{
				this.violation = this.listModel.GetAuditItem(this.list.SelectedItems[i]);
				this.copyToClipboard(buffer);
			}
		}
		else
		{
			this.copyToClipboard(buffer);
		}
		System.Windows.Forms.DataObject dto = new System.Windows.Forms.DataObject(
			System.Windows.Forms.DataFormats.UnicodeText, buffer.ToString());
		// true keeps the text on the clipboard after the application exits.
		System.Windows.Forms.Clipboard.SetDataObject(dto, true);
	}

	private void copyToClipboard(System.Text.StringBuilder buffer) 
	{
		// Findings without an AuditMessage add nothing. Example: two findings with one column
		// headed H give "H : a\r\n-----\r\nH : b\r\n", the separator preceding every entry but the
		// first.
		if ( ( this.violation != null ) && 
			( this.violation.AuditMessage != null ) ) 
		{
			if ( buffer.Length > 0 ) 
			{
				buffer.Append("-----\r\n");
			}
			for ( int i = 0; i < violation.Columns; i++ )
			{
				// Column i's header comes from the model on screen and is paired with the
				// finding's own column i, so both must share one column order.
				string name = this.listModel.ColumnModel[i].Header;
				string value = this.violation.GetColumn(i);
				buffer.Append(name);
				buffer.Append(" : ");
				buffer.Append(value);
				buffer.Append("\r\n");
			}
		}
	}

	private void ActionDescription(object sender, System.EventArgs e) 
	{
		// Uses the finding stored by the last right click and the run's language.
		Opener.OpenExplanation(this.violation.AuditMessage, this.model.Language);
	}

	private void ActionOpenViolation(object sender, System.EventArgs e) 
	{
		Opener.Open(this.violation.AuditMessage);
	}

	private void ListDoubleClicked(object sender, System.EventArgs e) 
	{
		// Only the first selected row is opened, and only when it carries an AuditMessage.
		if ( this.list.SelectedItems.Count > 0 )
		{
			System.Windows.Forms.ListViewItem itm = this.list.SelectedItems[0];
			AuditListItem item = this.listModel.GetAuditItem(itm); 
			if (item.AuditMessage != null ) 
			{
				Opener.Open(item.AuditMessage);
			}
		}
	}

	private void HandleListKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		if ( e.KeyChar.Equals('\r') )
		{
			// Enter reuses the double-click action; the null arguments are not read there.
			this.ListDoubleClicked(null, null);
		}
	}

	private VsStyleMenuItem createGroupMenuItem() 
	{
		VsStyleMenuItem menuItem = new Elrevia.Together.InternalAPI.UI.VsStyleMenuItem(QAResources.GetString("audit.table.group.groupBy"));
		VsStyleMenuItem itm = null;
		// One entry per column except the one already grouped by, labelled from the resource key
		// built from the column Id.
		for ( int i = 0; i < this.listModel.ColumnModel.Count; i++ )
		{
			if ( i != this.groupedColumn )
			{
				string header = QAResources.GetString("audit.table.group." + listModel.ColumnModel[i].Id);
				itm = new Elrevia.Together.InternalAPI.UI.VsStyleMenuItem(header, 
					new System.EventHandler(this.ActionGroupBy));
				menuItem.MenuItems.Add(itm);
			}
		}
		// The ungroup entry appears only while the tree holds nodes, which groupModel adds only
		// when grouping.
		if (this.tree.Nodes.Count > 0)
		{
			itm = new Elrevia.Together.InternalAPI.UI.VsStyleMenuItem(unGroup, 
				new System.EventHandler(this.ActionGroupBy));
			menuItem.MenuItems.Add(itm);
		}
		return menuItem;
	}

	private void ActionGroupBy(object sender, System.EventArgs e) 
	{
		System.Windows.Forms.MenuItem itm = sender as System.Windows.Forms.MenuItem;
		// The grouping is reset first; if the clicked text matches no column label, as for the
		// ungroup entry, groupedColumn stays -1 and groupModel ungroups.
		this.groupedColumn = -1;
		this.groupedHeader = "";
		for (int i = 0; i < this.listModel.ColumnModel.Count; i++)
		{
			string itmText = QAResources.GetString("audit.table.group." + listModel.ColumnModel[i].Id);
			// The column is found by comparing the clicked text with the same resource lookup used
			// to build the menu, so columns with equal labels resolve to the first.
			if ( itmText.Equals(itm.Text) ) 
			{
				this.groupedColumn = i;
				this.groupedHeader = this.listModel.ColumnModel[i].Header;
				break;
			}
		}
		this.groupModel();
	}

	private void groupModel() 
	{
		// Ungrouped: clear the tree, rebuild flat copies of runItems, redraw, hide the tree and
		// drop the scroll minimum set while grouped.
		if ( this.groupedColumn == -1 )
		{
			this.groupedColumn = -1;
			this.tree.BeginUpdate();			
			this.tree.Nodes.Clear();
			this.createInitialGroups();
			this.resetItems(true);
			this.tree.EndUpdate();			
			this.tree.Hide();						
			this.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			return;
		}

		this.tree.BeginUpdate();			
		this.tree.Nodes.Clear();

		//
		// iterate over all violations in - tree model - and group 
		// them up as specified
		//
		System.Collections.SortedList l = new System.Collections.SortedList();
		// Buckets findings by their value in the grouped column; SortedList keeps keys in order,
		// so keys must be non-null and comparable with each other. Example: keys 2, 1, 2 give
		// buckets 1:[second] and 2:[first, third].
		for ( int i = 0; i < this.runItems.Count; i++ ) 
		{
			AuditListItem record = this.runItems[i];
			IComparable key = record.GetValue(this.groupedColumn);
			System.Collections.ArrayList recordsWithKey = null;
			if ( !l.ContainsKey(key))
			{
				recordsWithKey = new System.Collections.ArrayList();
				l.Add(key, recordsWithKey);
			}
			else 
			{
				recordsWithKey = l[key] as System.Collections.ArrayList;
			}
			recordsWithKey.Add(record);
		}

		//
		// create model / view tree
		//
		System.Windows.Forms.TreeNode rootNode = new System.Windows.Forms.TreeNode(this.groupedHeader);
		this.tree.Nodes.Add(rootNode);
		this.listModel = new AuditListModel(this.listModel);
		this.listItems = new AuditListItems(this.listModel);
		// The root node's collection gets a fresh model but no findings; findings go only into the
		// per-key child nodes.
		rootNode.Tag = this.listItems;
		//
		// ...for each key
		//
		System.Collections.IList keyList = l.GetKeyList();
		for (int i = 0; i < keyList.Count; i++ ) 
		{
			object key = keyList[i];
			System.Collections.ArrayList recordsWithKey = l[key] as System.Collections.ArrayList;
			// A group node is labelled with the display text of its first finding, while bucketing
			// uses GetValue, so two keys with the same text still form two nodes.
			string unfoldedKey = ((AuditListItem)recordsWithKey[0]).GetColumn(this.groupedColumn);
			System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(unfoldedKey);
			rootNode.Nodes.Add(newNode);
			// Each group gets its own model chained from the previous one and its own copies of
			// the findings with their direct children.
			this.listModel = new AuditListModel(this.listModel);
			this.listItems = new AuditListItems(this.listModel);
			newNode.Tag = this.listItems;

			for ( int j = 0; j < recordsWithKey.Count; j++ ) 
			{
				AuditListItem record = recordsWithKey[j] as AuditListItem;
				AuditListItem item = new AuditListItem(record, this.listModel);
				for (int k = 0; k < record.Count; k++)
				{
					item.Add(new AuditListItem(record[k], this.listModel));
				}
				this.listItems.Add(item);
			}
		}
		rootNode.Expand();

		//
		// select top node and activate it
		//
		this.listItems = rootNode.Tag as AuditListItems;
		// listItems now holds the root node's collection, which has no findings, and its model
		// supplies the columns.
		this.listModel = listItems.Model;
		this.resetItems(true);
			
		this.tree.EndUpdate();			

		// ...last do not forget to unhide the tree view control
		this.tree.Show();
		// Focus moves to the tree; the scroll minimum set next applies only while grouped, as the
		// ungrouped path resets it to zero.
		this.tree.Select();
		this.AutoScrollMinSize = new System.Drawing.Size(300, 0);
	}

	private void HandleTreeSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		// Every tree node's Tag is an AuditListItems, so selecting a node switches the list to
		// that group.
		this.listItems = e.Node.Tag as AuditListItems;
		this.listModel = this.listItems.Model;
		// Each switch resorts the chosen group by the stored column and direction.
		this.resetItems(true);
	}

	//
	// Menu bar actions
	//

	internal void OnRefresh()
	{
		// Builds a check list from enabled checks only. The run's items are then replaced with an
		// empty list before the run restarts, and the view is rebound to the new run.
		FactoryAuditModel filter = new FactoryAuditModel(this.model.Root, true);
		this.model.List = filter.Audits;
		QAManagerAccess.Manager.RunQA(new PerformQA(this.model, filter, this, true));
	}

	/// <summary>
	/// Prints every finding, of all groups, one line of its columns each.
	/// </summary>
	internal void OnPrint() 
	{
		System.Collections.ArrayList rows = this.AllItems.GetListViewItems();
		// next lives outside the handler, so each PrintPage call carries on from the row where the
		// previous page stopped.
		int next = 0;
		using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
		using (System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog())
		{
			document.DocumentName = QAResources.GetString("audit.pane.name");
			document.PrintPage += delegate(object sender, System.Drawing.Printing.PrintPageEventArgs e)
			{
				float height = this.Font.GetHeight(e.Graphics);
				// Rows are drawn one font height apart until rows run out or the next line would
				// cross the bottom margin. Example: a 500-unit margin height and 20-unit lines
				// give 25 rows per page, so 60 rows print as 25, 25 and 10.
				for (float y = e.MarginBounds.Top; next < rows.Count && y + height <= e.MarginBounds.Bottom; next++, y += height)
				{
					System.Windows.Forms.ListViewItem row = (System.Windows.Forms.ListViewItem)rows[next];
					// Each row prints as its cell texts joined by two spaces, without column
					// alignment.
					string[] cells = new string[row.SubItems.Count];
					for (int i = 0; i < cells.Length; i++)
						cells[i] = row.SubItems[i].Text;
					e.Graphics.DrawString(string.Join("  ", cells), this.Font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
				}
				e.HasMorePages = next < rows.Count;
			};
			dialog.Document = document;
			// Printing happens only if the dialog is confirmed; the using blocks dispose document
			// and dialog either way.
			if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				document.Print();
		}
	}

	/// <summary>
	/// Writes every finding to the project's QA report, &lt;project root&gt;\QA\report.xml, which the
	/// load action reads back: a project node holding the common path prefix, then one audit node
	/// per finding with its url below that prefix.
	/// </summary>
	internal void OnSave()
	{
		// The QA folder is created when missing, so the first save of a project succeeds.
		string folder = FolderGate.GetInstance().getProjectRootFolder(this.model.getProject()) + "\\QA";
		System.IO.Directory.CreateDirectory(folder);
		XDocument doc = new XDocument(folder + "\\report.xml", "root", "UTF-8");
		doc.Clear();
		string maxPath = this.runItems.MaxPath;
		doc.Root.AddNode("project").SetAttribute("path", maxPath);
		// runItems is written rather than the grouped or sorted copies, so the report does not
		// depend on the view's grouping or sort.
		for (int i = 0; i < this.runItems.Count; i++)
		{
			this.runItems[i].AddNode(doc.Root, maxPath, this.model.Language);
		}
		// A failed save shows a message naming the report path; nothing is retried.
		if (!doc.Save())
		{
			System.Windows.Forms.MessageBox.Show(this, QAResources.GetString("audit.save.error", folder + "\\report.xml"), QAResources.GetString("audit.pane.name"));
		}
	}

	/// <summary>
	/// Reopens the rule dialog for this view, unless a run is in progress or the run's project is
	/// gone.
	/// </summary>
	internal void OnRestart()
	{
		if (QAManagerAccess.Manager.isQAinProgress || this.model.getProject() == null)
		{
			return;
		}
		QAManagerAccess.Manager.RunQADialog(this);
	}

	internal void ApplyAutoFixes() 
	{
		// Each selected finding with an AuditMessage has all its auto fixes applied in array
		// order; rows mapping to no finding are skipped.
		for ( int i = 0; i < this.list.SelectedItems.Count; i++ )
		{
			System.Windows.Forms.ListViewItem itm = this.list.SelectedItems[i] as System.Windows.Forms.ListViewItem;
			AuditListItem violItem = this.listModel.GetAuditItem(itm); 
			if ( ( violItem != null ) && 
				( violItem.AuditMessage != null ) )
			{
				AutoFix[] aFix = violItem.AuditMessage.getAutoFixes();
				for ( int j = 0; j < aFix.Length; j++ )
				{
					string name = aFix[j].getName();
					aFix[j].fix();
				}
			}
		}
	}

	//
	// Accesslors
	//		

	public CommonRunModel RunModel
	{
		get
		{
			return this.model;
		}
	}

	internal AuditListItems CurrentItems
	{
		get 
		{
			return this.listItems;
		}
	}

	internal bool IsGrouped() 
	{
		return this.groupedColumn >= 0;
	}

	internal AuditListItems AllItems
	{
		get
		{
			// Ungrouped, or before any tree exists, the list on screen already holds every
			// finding.
			if ( this.groupedColumn == -1 ||
				this.tree.Nodes.Count < 1)
			{
				return this.CurrentItems;
			}
			System.Windows.Forms.TreeNode rootNode = this.tree.Nodes[0];
			// Grouped: the findings of every key node, in key order, are copied with their direct
			// children into one new model not chained to any view model; the root node's empty
			// collection adds nothing.
			AuditListModel ih = new AuditListModel(null);
			AuditListItems ii = new AuditListItems(ih);
			for ( int i = 0; i < rootNode.Nodes.Count; i++ ) 
			{
				AuditListItems childNode = rootNode.Nodes[i].Tag as AuditListItems;
				for (int j = 0; j < childNode.Count; j++)
				{
					AuditListItem child = childNode[j];
					AuditListItem newItem = new AuditListItem(child, ih);
					for (int k = 0; k < child.Count; k++)
					{
						newItem.Add(new AuditListItem(child[k], ih));
					}
					ii.Add(newItem);
				}
			}
			if ( this.sortedColumn >= 0 )
			{
				this.listItems.Sort(this.sortedColumn, this.sortedDir);
			}
			return ii;
		}
	}

	internal AuditListItems SelectedItemTree 
	{
		get 
		{
			// Copies the selected findings, with their direct children, into a standalone model in
			// selection order; rows with no matching finding are skipped.
			AuditListModel ih = new AuditListModel(null);
			AuditListItems ii = new AuditListItems(ih);
			for ( int i = 0; i < this.list.SelectedItems.Count; i++ )
			{
				System.Windows.Forms.ListViewItem itm = this.list.SelectedItems[i] as System.Windows.Forms.ListViewItem;
				AuditListItem violItm = this.listModel.GetAuditItem(itm);
				if ( violItm != null )
				{
					AuditListItem newItem = new AuditListItem(violItm, ih);
					for (int j = 0; j < violItm.Count; j++)
					{
						newItem.Add(new AuditListItem(violItm[j], ih));
					}
					ii.Add(newItem);
				}
			}
			if ( this.sortedColumn >= 0 )
			{
				this.listItems.Sort(this.sortedColumn, this.sortedDir);
			}
			return ii;
		}
	}

	public void setEnableToolBoxDelegate(EnableButton b)
	{
		// The toolbar is updated at once so it matches the current run without waiting for a
		// refresh.
		this.enableButton = b;
		refreshValue();
	}

	private void refreshValue()
	{
		if (this.enableButton != null)
		{
			// Print and Save are enabled only when the run has findings; Restart and Refresh are
			// switched on and Fix and RefreshViolations off. Example: an empty run leaves Print
			// and Save disabled.
			this.enableButton.Invoke("Print", this.runItems.Count > 0);
			this.enableButton.Invoke("Save", this.runItems.Count > 0);
			this.enableButton.Invoke("Restart", true);
			this.enableButton.Invoke("Refresh", true);
			this.enableButton.Invoke("Fix", false);
			this.enableButton.Invoke("RefreshViolations", false);

		}
	}
}
}
