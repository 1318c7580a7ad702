/*
 * Lets the user find an audit or metric by identifier in a two-level tree whose root nodes are
 * folders and whose children carry AuditItem tags. Each change to the text box reruns fillList,
 * which lists every item whose lower-cased id starts with the typed text. The Find button, a
 * double-click or Enter then calls find, which selects and reveals the matching node and closes
 * the dialog with OK. The tree belongs to the caller, so the selection made here is the caller's
 * selection. Every caption and message key is built by prefixing the what string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.QAui.Core.Registry;

namespace Elrevia.Together.QAui.QADialog
{
    /// <summary>
    /// Search dialog.
    /// </summary>
    public class FindID : Form
    {
        private Button btn_find;
        private Button btn_cancel;
        private Label label1;
        private TextBox fld_id;
        private TreeView tree;
        private System.ComponentModel.Container components;
        private ColumnHeader columnID;
        private ColumnHeader columnName;
        private ListView matchList;

        /// <summary>
        /// Prefix added to every QAResources key this dialog reads, such as what + "find.dialog"
        /// for the title.
        /// </summary>
        private string what;

        /// <summary>
        /// Constructor, initializes default values.
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="what"></param>
        public FindID(TreeView tree, string what)
        {
            // InitLocale is called before InitializeComponent and before the title and label are
            // read from QAResources.
            IdeService.Instance.InitLocale();
            InitializeComponent();
            this.what = what;
            Text = QAResources.GetString(what + "find.dialog");
            label1.Text = QAResources.GetString(what + "find.plugin");
            this.tree = tree;
            // An empty prefix matches every id, so the list starts with all items. The Find button
            // stays disabled unless some id equals the empty string.
            fillList("");
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(FindID));
			this.btn_find = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.fld_id = new System.Windows.Forms.TextBox();
			this.matchList = new System.Windows.Forms.ListView();
			this.columnID = new System.Windows.Forms.ColumnHeader();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// btn_find
			// 
			this.btn_find.AccessibleDescription = ((string)(resources.GetObject("btn_find.AccessibleDescription")));
			this.btn_find.AccessibleName = ((string)(resources.GetObject("btn_find.AccessibleName")));
			this.btn_find.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_find.Anchor")));
			this.btn_find.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_find.BackgroundImage")));
			this.btn_find.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_find.Dock")));
			this.btn_find.Enabled = ((bool)(resources.GetObject("btn_find.Enabled")));
			this.btn_find.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_find.FlatStyle")));
			this.btn_find.Font = ((System.Drawing.Font)(resources.GetObject("btn_find.Font")));
			this.btn_find.Image = ((System.Drawing.Image)(resources.GetObject("btn_find.Image")));
			this.btn_find.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_find.ImageAlign")));
			this.btn_find.ImageIndex = ((int)(resources.GetObject("btn_find.ImageIndex")));
			this.btn_find.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_find.ImeMode")));
			this.btn_find.Location = ((System.Drawing.Point)(resources.GetObject("btn_find.Location")));
			this.btn_find.Name = "btn_find";
			this.btn_find.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_find.RightToLeft")));
			this.btn_find.Size = ((System.Drawing.Size)(resources.GetObject("btn_find.Size")));
			this.btn_find.TabIndex = ((int)(resources.GetObject("btn_find.TabIndex")));
			this.btn_find.Text = resources.GetString("btn_find.Text");
			this.btn_find.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_find.TextAlign")));
			this.btn_find.Visible = ((bool)(resources.GetObject("btn_find.Visible")));
			this.btn_find.Click += new System.EventHandler(this.btn_find_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.AccessibleDescription = ((string)(resources.GetObject("btn_cancel.AccessibleDescription")));
			this.btn_cancel.AccessibleName = ((string)(resources.GetObject("btn_cancel.AccessibleName")));
			this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_cancel.Anchor")));
			this.btn_cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_cancel.BackgroundImage")));
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_cancel.Dock")));
			this.btn_cancel.Enabled = ((bool)(resources.GetObject("btn_cancel.Enabled")));
			this.btn_cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_cancel.FlatStyle")));
			this.btn_cancel.Font = ((System.Drawing.Font)(resources.GetObject("btn_cancel.Font")));
			this.btn_cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_cancel.Image")));
			this.btn_cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_cancel.ImageAlign")));
			this.btn_cancel.ImageIndex = ((int)(resources.GetObject("btn_cancel.ImageIndex")));
			this.btn_cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_cancel.ImeMode")));
			this.btn_cancel.Location = ((System.Drawing.Point)(resources.GetObject("btn_cancel.Location")));
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_cancel.RightToLeft")));
			this.btn_cancel.Size = ((System.Drawing.Size)(resources.GetObject("btn_cancel.Size")));
			this.btn_cancel.TabIndex = ((int)(resources.GetObject("btn_cancel.TabIndex")));
			this.btn_cancel.Text = resources.GetString("btn_cancel.Text");
			this.btn_cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_cancel.TextAlign")));
			this.btn_cancel.Visible = ((bool)(resources.GetObject("btn_cancel.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = ((string)(resources.GetObject("label1.AccessibleDescription")));
			this.label1.AccessibleName = ((string)(resources.GetObject("label1.AccessibleName")));
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// fld_id
			// 
			this.fld_id.AccessibleDescription = ((string)(resources.GetObject("fld_id.AccessibleDescription")));
			this.fld_id.AccessibleName = ((string)(resources.GetObject("fld_id.AccessibleName")));
			this.fld_id.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fld_id.Anchor")));
			this.fld_id.AutoSize = ((bool)(resources.GetObject("fld_id.AutoSize")));
			this.fld_id.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fld_id.BackgroundImage")));
			this.fld_id.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fld_id.Dock")));
			this.fld_id.Enabled = ((bool)(resources.GetObject("fld_id.Enabled")));
			this.fld_id.Font = ((System.Drawing.Font)(resources.GetObject("fld_id.Font")));
			this.fld_id.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fld_id.ImeMode")));
			this.fld_id.Location = ((System.Drawing.Point)(resources.GetObject("fld_id.Location")));
			this.fld_id.MaxLength = ((int)(resources.GetObject("fld_id.MaxLength")));
			this.fld_id.Multiline = ((bool)(resources.GetObject("fld_id.Multiline")));
			this.fld_id.Name = "fld_id";
			this.fld_id.PasswordChar = ((char)(resources.GetObject("fld_id.PasswordChar")));
			this.fld_id.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fld_id.RightToLeft")));
			this.fld_id.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("fld_id.ScrollBars")));
			this.fld_id.Size = ((System.Drawing.Size)(resources.GetObject("fld_id.Size")));
			this.fld_id.TabIndex = ((int)(resources.GetObject("fld_id.TabIndex")));
			this.fld_id.Text = resources.GetString("fld_id.Text");
			this.fld_id.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("fld_id.TextAlign")));
			this.fld_id.Visible = ((bool)(resources.GetObject("fld_id.Visible")));
			this.fld_id.WordWrap = ((bool)(resources.GetObject("fld_id.WordWrap")));
			this.fld_id.TextChanged += new System.EventHandler(this.fld_id_TextChanged);
			// 
			// matchList
			// 
			this.matchList.AccessibleDescription = ((string)(resources.GetObject("matchList.AccessibleDescription")));
			this.matchList.AccessibleName = ((string)(resources.GetObject("matchList.AccessibleName")));
			this.matchList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("matchList.Alignment")));
			this.matchList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("matchList.Anchor")));
			this.matchList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("matchList.BackgroundImage")));
			this.matchList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnID,
																						this.columnName});
			this.matchList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("matchList.Dock")));
			this.matchList.Enabled = ((bool)(resources.GetObject("matchList.Enabled")));
			this.matchList.Font = ((System.Drawing.Font)(resources.GetObject("matchList.Font")));
			this.matchList.FullRowSelect = true;
			this.matchList.GridLines = true;
			this.matchList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.matchList.HideSelection = false;
			this.matchList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("matchList.ImeMode")));
			this.matchList.LabelWrap = ((bool)(resources.GetObject("matchList.LabelWrap")));
			this.matchList.Location = ((System.Drawing.Point)(resources.GetObject("matchList.Location")));
			this.matchList.MultiSelect = false;
			this.matchList.Name = "matchList";
			this.matchList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("matchList.RightToLeft")));
			this.matchList.Size = ((System.Drawing.Size)(resources.GetObject("matchList.Size")));
			this.matchList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.matchList.TabIndex = ((int)(resources.GetObject("matchList.TabIndex")));
			this.matchList.Text = resources.GetString("matchList.Text");
			this.matchList.View = System.Windows.Forms.View.Details;
			this.matchList.Visible = ((bool)(resources.GetObject("matchList.Visible")));
			this.matchList.DoubleClick += new System.EventHandler(this.matchList_DoubleClick);
			this.matchList.Enter += new System.EventHandler(this.matchList_Enter);
			this.matchList.SelectedIndexChanged += new System.EventHandler(this.matchList_SelectedIndexChanged);
			// 
			// columnID
			// 
			this.columnID.Text = resources.GetString("columnID.Text");
			this.columnID.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnID.TextAlign")));
			this.columnID.Width = ((int)(resources.GetObject("columnID.Width")));
			// 
			// columnName
			// 
			this.columnName.Text = resources.GetString("columnName.Text");
			this.columnName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnName.TextAlign")));
			this.columnName.Width = ((int)(resources.GetObject("columnName.Width")));
			// 
			// FindID
			// 
			this.AcceptButton = this.btn_find;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btn_cancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.matchList);
			this.Controls.Add(this.fld_id);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_find);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FindID";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
        #endregion

        private void btn_find_Click(object sender, EventArgs e)
        {
            try
            {
                // A single selected row takes precedence over the typed text, so picking a row
                // after typing a partial id still searches for the full id.
                if(matchList.SelectedItems.Count == 1)
                {
                    find(matchList.SelectedItems[0].SubItems[0].Text.ToLower());
                }
                else
                {
                    find(fld_id.Text.Trim().ToLower());
                }
            }
            catch(Exception ex)
            {
                // The exception is swallowed and only traced when debug tracing is on and the
                // level admits errors. The same pattern is used in every handler below.
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                    Tracer.Trace (Tracer.ERROR, ex);
            }
        }
        /// <summary>
        /// Tries to find the audit/metric with the given id, if there is no such item - an encapsulated dialog is shown
        /// </summary>
        /// <param name="id">Id to find.</param>
        private void find(string id)
        {
            // goes at all audit/metric nodes
            for(int i = 0; i < tree.Nodes.Count; i++)
            {
                // Only two levels are searched: root nodes as folders and their direct children as
                // items.
                MyTreeNode folder = tree.Nodes[i] as MyTreeNode;
                for(int j = 0; j < folder.Nodes.Count; j++)
                {
                    MyTreeNode node = folder.Nodes[j] as MyTreeNode;
                    AuditItem item = node.Tag as AuditItem;
                    // if item is found - view it and return
                    if(item != null && item.Id.ToLower().Equals(id))
                    {
                        // BeginUpdate and EndUpdate keep the tree from repainting while the
                        // selection moves and the node is scrolled into view.
                        tree.BeginUpdate();
                        tree.SelectedNode = node;
                        tree.SelectedNode.EnsureVisible();
                        tree.EndUpdate();
                        // Setting DialogResult closes the modal dialog and tells the caller that a
                        // node was selected. When nothing matches, the dialog stays open after the
                        // warning.
                        DialogResult = DialogResult.OK;
                        return;
                    }
                }
            }
            // if item haven't been found - show dialog
            string message = QAResources.GetString(what + "notfound.message", id);
            string caption = QAResources.GetString(what + "notfound.caption");
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Fills in the list of audits/metrics with matching names.
        /// </summary>
        /// <param name="id"></param>
        private void fillList(string id)
        {
            // Suspends list painting while it is cleared and refilled.
            matchList.BeginUpdate();          
            matchList.Items.Clear();
            bool state = false;
            for(int i = 0; i < tree.Nodes.Count; i++)
            {
                MyTreeNode folder = tree.Nodes[i] as MyTreeNode;
                for(int j = 0; j < folder.Nodes.Count; j++)
                {
                    MyTreeNode node = folder.Nodes[j] as MyTreeNode;
                    AuditItem item = node.Tag as AuditItem;
                    // Matching is case-insensitive only because callers pass lower-cased, trimmed
                    // text. For example, typing "Ab" lists "ABC" and "abd" but not "xab".
                    if(item != null && item.Id.ToLower().StartsWith(id))
                    {
                        matchList.Items.Add(new ListViewItem(new string[]{item.Id, node.Text}));
                        // Find is enabled only when some listed id equals the text exactly. A
                        // prefix match alone leaves the button disabled.
                        if(item.Id.ToLower().Equals(id)) state = true; // matching item
                    }
                }
            }          
            matchList.EndUpdate();
            btn_find.Enabled = state;
            matchList.Invalidate();
        }

        private void matchList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if(matchList.SelectedItems.Count == 1)
                {
                    // The double-clicked row's id is searched directly, ignoring the text box.
                    find(matchList.SelectedItems[0].SubItems[0].Text.ToLower());
                }
            }
            catch (Exception ex)
            {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                    Tracer.Trace (Tracer.ERROR, ex);
            }
        }

        private void fld_id_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The text is trimmed and lower-cased before matching, so surrounding spaces and
                // letter case do not affect the list.
                fillList(fld_id.Text.Trim().ToLower());
            }
            catch (Exception ex)
            {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                    Tracer.Trace (Tracer.ERROR, ex);
            }
        }

        private void matchList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // One selected row is enough to search, because btn_find_Click then uses that
                // row's id instead of the text.
                if(matchList.SelectedItems.Count == 1)
                {
                    btn_find.Enabled = true;
                }
            }
            catch(Exception ex)
            {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                    Tracer.Trace (Tracer.ERROR, ex);
            }
        }

        private void matchList_Enter(object sender, EventArgs e)
        {
            try
            {
                // When focus enters the list with nothing selected, the first row is selected so
                // Enter or Find has a target. Because the list sorts ascending, that row has the
                // lowest id.
                if(matchList.SelectedItems.Count != 1 && matchList.Items.Count > 0)
                {
                    matchList.Items[0].Selected = true;
                }
            }
            catch(Exception ex)
            {
                if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR)
                    Tracer.Trace (Tracer.ERROR, ex);
            }
        }
    }
}
