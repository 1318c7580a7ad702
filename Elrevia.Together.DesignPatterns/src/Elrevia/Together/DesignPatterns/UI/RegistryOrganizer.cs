/*
 * Edits the pattern shortcut tree in a modal dialog. The tree view mirrors the shortcut
 * repository, with each node built from an item Id, and the property grid and description box show
 * the item of the selected node. Selecting a node first rebuilds the one shared popup menu for
 * that node's kind. The menu handlers change the repository item first, then the matching tree
 * nodes, and set m_bEditFlag. Cut and Copy keep an item reference that Paste copies recursively,
 * and on closing after edits the user's answer chooses between Save and SaveAll.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.UI;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Model.Utils;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DesignPatterns.UI
{
    public class RegistryOrganizer : Form
    {
        #region Construct/Destruct

        /// <summary>
        /// The UI culture is set to the thread's current culture before InitializeComponent, so the
        /// ResourceManager there loads the form resources for that culture.
        /// </summary>
        public RegistryOrganizer()
        {
            //
            // Required for Windows Forms Designer support
            //
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            this.InitializeComponent();
            // Runs after InitializeComponent so that PatternResources strings replace the texts
            // loaded from the form resources.
            this.SetInitialValues();
            // Reset after setup so that changes made during construction do not count as user
            // edits.
            m_bEditFlag = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is the container the image list was created in, so disposing it also
                // frees the image list.
                if ( null != components )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion Construct/Destruct


        #region Windows Form Designer generated code

        /// <summary>
        /// Reads nearly every layout value (size, location, docking, visibility, font) from the
        /// form's resource file by control name, so layout is changed there rather than here.
        /// SetInitialValues later replaces the texts loaded here. The tree, property grid, Help
        /// button, Load and Closing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RegistryOrganizer));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.bkgrPanel = new System.Windows.Forms.Panel();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.popupMenu = new System.Windows.Forms.ContextMenu();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.Label1 = new System.Windows.Forms.Label();
            this.vertSplitter = new System.Windows.Forms.Splitter();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.shortcutPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.shortcutDescription = new System.Windows.Forms.RichTextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.pnlBottom.SuspendLayout();
            this.bkgrPanel.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // PnlBottom
            //
            this.pnlBottom.AccessibleDescription = resources.GetString("PnlBottom.AccessibleDescription");
            this.pnlBottom.AccessibleName = resources.GetString("PnlBottom.AccessibleName");
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PnlBottom.Anchor")));
            this.pnlBottom.AutoScroll = ((bool)(resources.GetObject("PnlBottom.AutoScroll")));
            this.pnlBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMargin")));
            this.pnlBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMinSize")));
            this.pnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlBottom.BackgroundImage")));
            this.pnlBottom.Controls.Add(this.btnHelp);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PnlBottom.Dock")));
            this.pnlBottom.Enabled = ((bool)(resources.GetObject("PnlBottom.Enabled")));
            this.pnlBottom.Font = ((System.Drawing.Font)(resources.GetObject("PnlBottom.Font")));
            this.pnlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PnlBottom.ImeMode")));
            this.pnlBottom.Location = ((System.Drawing.Point)(resources.GetObject("PnlBottom.Location")));
            this.pnlBottom.Name = "PnlBottom";
            this.pnlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PnlBottom.RightToLeft")));
            this.pnlBottom.Size = ((System.Drawing.Size)(resources.GetObject("PnlBottom.Size")));
            this.pnlBottom.TabIndex = ((int)(resources.GetObject("PnlBottom.TabIndex")));
            this.pnlBottom.Text = resources.GetString("PnlBottom.Text");
            this.pnlBottom.Visible = ((bool)(resources.GetObject("PnlBottom.Visible")));
            //
            // btn_Help
            //
            this.btnHelp.AccessibleDescription = resources.GetString("btn_Help.AccessibleDescription");
            this.btnHelp.AccessibleName = resources.GetString("btn_Help.AccessibleName");
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Help.Anchor")));
            this.btnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImage")));
            this.btnHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Help.Dock")));
            this.btnHelp.Enabled = ((bool)(resources.GetObject("btn_Help.Enabled")));
            this.btnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Help.FlatStyle")));
            this.btnHelp.Font = ((System.Drawing.Font)(resources.GetObject("btn_Help.Font")));
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btn_Help.Image")));
            this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Help.ImageAlign")));
            this.btnHelp.ImageIndex = ((int)(resources.GetObject("btn_Help.ImageIndex")));
            this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Help.ImeMode")));
            this.btnHelp.Location = ((System.Drawing.Point)(resources.GetObject("btn_Help.Location")));
            this.btnHelp.Name = "btn_Help";
            this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Help.RightToLeft")));
            this.btnHelp.Size = ((System.Drawing.Size)(resources.GetObject("btn_Help.Size")));
            this.btnHelp.TabIndex = ((int)(resources.GetObject("btn_Help.TabIndex")));
            this.btnHelp.Text = resources.GetString("btn_Help.Text");
            this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Help.TextAlign")));
            this.btnHelp.Visible = ((bool)(resources.GetObject("btn_Help.Visible")));
            this.btnHelp.Click += new System.EventHandler(this.OnHelp);
            //
            // BtnOk
            //
            this.btnOk.AccessibleDescription = resources.GetString("BtnOk.AccessibleDescription");
            this.btnOk.AccessibleName = resources.GetString("BtnOk.AccessibleName");
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnOk.Anchor")));
            this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnOk.BackgroundImage")));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnOk.Dock")));
            this.btnOk.Enabled = ((bool)(resources.GetObject("BtnOk.Enabled")));
            this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnOk.FlatStyle")));
            this.btnOk.Font = ((System.Drawing.Font)(resources.GetObject("BtnOk.Font")));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("BtnOk.Image")));
            this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnOk.ImageAlign")));
            this.btnOk.ImageIndex = ((int)(resources.GetObject("BtnOk.ImageIndex")));
            this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnOk.ImeMode")));
            this.btnOk.Location = ((System.Drawing.Point)(resources.GetObject("BtnOk.Location")));
            this.btnOk.Name = "BtnOk";
            this.btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnOk.RightToLeft")));
            this.btnOk.Size = ((System.Drawing.Size)(resources.GetObject("BtnOk.Size")));
            this.btnOk.TabIndex = ((int)(resources.GetObject("BtnOk.TabIndex")));
            this.btnOk.Text = resources.GetString("BtnOk.Text");
            this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnOk.TextAlign")));
            this.btnOk.Visible = ((bool)(resources.GetObject("BtnOk.Visible")));
            //
            // BkgrPanel
            //
            this.bkgrPanel.AccessibleDescription = resources.GetString("BkgrPanel.AccessibleDescription");
            this.bkgrPanel.AccessibleName = resources.GetString("BkgrPanel.AccessibleName");
            this.bkgrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BkgrPanel.Anchor")));
            this.bkgrPanel.AutoScroll = ((bool)(resources.GetObject("BkgrPanel.AutoScroll")));
            this.bkgrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMargin")));
            this.bkgrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMinSize")));
            this.bkgrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BkgrPanel.BackgroundImage")));
            this.bkgrPanel.Controls.Add(this.leftPanel);
            this.bkgrPanel.Controls.Add(this.vertSplitter);
            this.bkgrPanel.Controls.Add(this.rightPanel);
            this.bkgrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BkgrPanel.Dock")));
            this.bkgrPanel.DockPadding.Bottom = 10;
            this.bkgrPanel.Enabled = ((bool)(resources.GetObject("BkgrPanel.Enabled")));
            this.bkgrPanel.Font = ((System.Drawing.Font)(resources.GetObject("BkgrPanel.Font")));
            this.bkgrPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BkgrPanel.ImeMode")));
            this.bkgrPanel.Location = ((System.Drawing.Point)(resources.GetObject("BkgrPanel.Location")));
            this.bkgrPanel.Name = "BkgrPanel";
            this.bkgrPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BkgrPanel.RightToLeft")));
            this.bkgrPanel.Size = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.Size")));
            this.bkgrPanel.TabIndex = ((int)(resources.GetObject("BkgrPanel.TabIndex")));
            this.bkgrPanel.Text = resources.GetString("BkgrPanel.Text");
            this.bkgrPanel.Visible = ((bool)(resources.GetObject("BkgrPanel.Visible")));
            //
            // LeftPanel
            //
            this.leftPanel.AccessibleDescription = resources.GetString("LeftPanel.AccessibleDescription");
            this.leftPanel.AccessibleName = resources.GetString("LeftPanel.AccessibleName");
            this.leftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LeftPanel.Anchor")));
            this.leftPanel.AutoScroll = ((bool)(resources.GetObject("LeftPanel.AutoScroll")));
            this.leftPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("LeftPanel.AutoScrollMargin")));
            this.leftPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("LeftPanel.AutoScrollMinSize")));
            this.leftPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LeftPanel.BackgroundImage")));
            this.leftPanel.Controls.Add(this.treeView);
            this.leftPanel.Controls.Add(this.Label1);
            this.leftPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LeftPanel.Dock")));
            this.leftPanel.Enabled = ((bool)(resources.GetObject("LeftPanel.Enabled")));
            this.leftPanel.Font = ((System.Drawing.Font)(resources.GetObject("LeftPanel.Font")));
            this.leftPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LeftPanel.ImeMode")));
            this.leftPanel.Location = ((System.Drawing.Point)(resources.GetObject("LeftPanel.Location")));
            this.leftPanel.Name = "LeftPanel";
            this.leftPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LeftPanel.RightToLeft")));
            this.leftPanel.Size = ((System.Drawing.Size)(resources.GetObject("LeftPanel.Size")));
            this.leftPanel.TabIndex = ((int)(resources.GetObject("LeftPanel.TabIndex")));
            this.leftPanel.Text = resources.GetString("LeftPanel.Text");
            this.leftPanel.Visible = ((bool)(resources.GetObject("LeftPanel.Visible")));
            //
            // treeView
            //
            this.treeView.AccessibleDescription = resources.GetString("treeView.AccessibleDescription");
            this.treeView.AccessibleName = resources.GetString("treeView.AccessibleName");
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeView.Anchor")));
            this.treeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeView.BackgroundImage")));
            this.treeView.ContextMenu = this.popupMenu;
            this.treeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeView.Dock")));
            this.treeView.Enabled = ((bool)(resources.GetObject("treeView.Enabled")));
            this.treeView.Font = ((System.Drawing.Font)(resources.GetObject("treeView.Font")));
            this.treeView.ImageIndex = ((int)(resources.GetObject("treeView.ImageIndex")));
            this.treeView.ImageList = this.imageList1;
            this.treeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeView.ImeMode")));
            this.treeView.Indent = ((int)(resources.GetObject("treeView.Indent")));
            this.treeView.ItemHeight = ((int)(resources.GetObject("treeView.ItemHeight")));
            this.treeView.Location = ((System.Drawing.Point)(resources.GetObject("treeView.Location")));
            this.treeView.Name = "treeView";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView.Nodes")))});
            this.treeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeView.RightToLeft")));
            this.treeView.SelectedImageIndex = ((int)(resources.GetObject("treeView.SelectedImageIndex")));
            this.treeView.Size = ((System.Drawing.Size)(resources.GetObject("treeView.Size")));
            this.treeView.TabIndex = ((int)(resources.GetObject("treeView.TabIndex")));
            this.treeView.Text = resources.GetString("treeView.Text");
            this.treeView.Visible = ((bool)(resources.GetObject("treeView.Visible")));
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
            this.treeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyUp);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_BeforeSelect);
            //
            // popupMenu
            //
            this.popupMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("popupMenu.RightToLeft")));
            //
            // imageList1
            //
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Lime;
            //
            // label1
            //
            this.Label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.Label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.Label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.Label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.Label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.Label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.Label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.Label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.Label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.Label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.Label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.Label1.Name = "label1";
            this.Label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.Label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.Label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.Label1.Text = resources.GetString("label1.Text");
            this.Label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.Label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            //
            // vertSplitter
            //
            this.vertSplitter.AccessibleDescription = resources.GetString("vertSplitter.AccessibleDescription");
            this.vertSplitter.AccessibleName = resources.GetString("vertSplitter.AccessibleName");
            this.vertSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("vertSplitter.Anchor")));
            this.vertSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.vertSplitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vertSplitter.BackgroundImage")));
            this.vertSplitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("vertSplitter.Dock")));
            this.vertSplitter.Enabled = ((bool)(resources.GetObject("vertSplitter.Enabled")));
            this.vertSplitter.Font = ((System.Drawing.Font)(resources.GetObject("vertSplitter.Font")));
            this.vertSplitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("vertSplitter.ImeMode")));
            this.vertSplitter.Location = ((System.Drawing.Point)(resources.GetObject("vertSplitter.Location")));
            this.vertSplitter.MinExtra = ((int)(resources.GetObject("vertSplitter.MinExtra")));
            this.vertSplitter.MinSize = ((int)(resources.GetObject("vertSplitter.MinSize")));
            this.vertSplitter.Name = "vertSplitter";
            this.vertSplitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("vertSplitter.RightToLeft")));
            this.vertSplitter.Size = ((System.Drawing.Size)(resources.GetObject("vertSplitter.Size")));
            this.vertSplitter.TabIndex = ((int)(resources.GetObject("vertSplitter.TabIndex")));
            this.vertSplitter.TabStop = false;
            this.vertSplitter.Visible = ((bool)(resources.GetObject("vertSplitter.Visible")));
            //
            // RightPanel
            //
            this.rightPanel.AccessibleDescription = resources.GetString("RightPanel.AccessibleDescription");
            this.rightPanel.AccessibleName = resources.GetString("RightPanel.AccessibleName");
            this.rightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RightPanel.Anchor")));
            this.rightPanel.AutoScroll = ((bool)(resources.GetObject("RightPanel.AutoScroll")));
            this.rightPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("RightPanel.AutoScrollMargin")));
            this.rightPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("RightPanel.AutoScrollMinSize")));
            this.rightPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RightPanel.BackgroundImage")));
            this.rightPanel.Controls.Add(this.shortcutPropertyGrid);
            this.rightPanel.Controls.Add(this.panel1);
            this.rightPanel.Controls.Add(this.Label2);
            this.rightPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RightPanel.Dock")));
            this.rightPanel.Enabled = ((bool)(resources.GetObject("RightPanel.Enabled")));
            this.rightPanel.Font = ((System.Drawing.Font)(resources.GetObject("RightPanel.Font")));
            this.rightPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RightPanel.ImeMode")));
            this.rightPanel.Location = ((System.Drawing.Point)(resources.GetObject("RightPanel.Location")));
            this.rightPanel.Name = "RightPanel";
            this.rightPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RightPanel.RightToLeft")));
            this.rightPanel.Size = ((System.Drawing.Size)(resources.GetObject("RightPanel.Size")));
            this.rightPanel.TabIndex = ((int)(resources.GetObject("RightPanel.TabIndex")));
            this.rightPanel.Text = resources.GetString("RightPanel.Text");
            this.rightPanel.Visible = ((bool)(resources.GetObject("RightPanel.Visible")));
            //
            // ShortcutPropertyGrid
            //
            this.shortcutPropertyGrid.AccessibleDescription = resources.GetString("ShortcutPropertyGrid.AccessibleDescription");
            this.shortcutPropertyGrid.AccessibleName = resources.GetString("ShortcutPropertyGrid.AccessibleName");
            this.shortcutPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ShortcutPropertyGrid.Anchor")));
            this.shortcutPropertyGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ShortcutPropertyGrid.BackgroundImage")));
            this.shortcutPropertyGrid.CommandsVisibleIfAvailable = true;
            this.shortcutPropertyGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ShortcutPropertyGrid.Dock")));
            this.shortcutPropertyGrid.Enabled = ((bool)(resources.GetObject("ShortcutPropertyGrid.Enabled")));
            this.shortcutPropertyGrid.Font = ((System.Drawing.Font)(resources.GetObject("ShortcutPropertyGrid.Font")));
            this.shortcutPropertyGrid.HelpVisible = ((bool)(resources.GetObject("ShortcutPropertyGrid.HelpVisible")));
            this.shortcutPropertyGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ShortcutPropertyGrid.ImeMode")));
            this.shortcutPropertyGrid.LargeButtons = false;
            this.shortcutPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.shortcutPropertyGrid.Location = ((System.Drawing.Point)(resources.GetObject("ShortcutPropertyGrid.Location")));
            this.shortcutPropertyGrid.Name = "ShortcutPropertyGrid";
            this.shortcutPropertyGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ShortcutPropertyGrid.RightToLeft")));
            this.shortcutPropertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("ShortcutPropertyGrid.Size")));
            this.shortcutPropertyGrid.TabIndex = ((int)(resources.GetObject("ShortcutPropertyGrid.TabIndex")));
            this.shortcutPropertyGrid.Text = resources.GetString("ShortcutPropertyGrid.Text");
            this.shortcutPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.shortcutPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.shortcutPropertyGrid.Visible = ((bool)(resources.GetObject("ShortcutPropertyGrid.Visible")));
            this.shortcutPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyGridPropertyValueChanged);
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
            this.panel1.Controls.Add(this.shortcutDescription);
            this.panel1.Controls.Add(this.Label3);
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
            // ShortcutDescription
            //
            this.shortcutDescription.AccessibleDescription = resources.GetString("ShortcutDescription.AccessibleDescription");
            this.shortcutDescription.AccessibleName = resources.GetString("ShortcutDescription.AccessibleName");
            this.shortcutDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ShortcutDescription.Anchor")));
            this.shortcutDescription.AutoSize = ((bool)(resources.GetObject("ShortcutDescription.AutoSize")));
            this.shortcutDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ShortcutDescription.BackgroundImage")));
            this.shortcutDescription.BulletIndent = ((int)(resources.GetObject("ShortcutDescription.BulletIndent")));
            this.shortcutDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ShortcutDescription.Dock")));
            this.shortcutDescription.Enabled = ((bool)(resources.GetObject("ShortcutDescription.Enabled")));
            this.shortcutDescription.Font = ((System.Drawing.Font)(resources.GetObject("ShortcutDescription.Font")));
            this.shortcutDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ShortcutDescription.ImeMode")));
            this.shortcutDescription.Location = ((System.Drawing.Point)(resources.GetObject("ShortcutDescription.Location")));
            this.shortcutDescription.MaxLength = ((int)(resources.GetObject("ShortcutDescription.MaxLength")));
            this.shortcutDescription.Multiline = ((bool)(resources.GetObject("ShortcutDescription.Multiline")));
            this.shortcutDescription.Name = "ShortcutDescription";
            this.shortcutDescription.ReadOnly = true;
            this.shortcutDescription.RightMargin = ((int)(resources.GetObject("ShortcutDescription.RightMargin")));
            this.shortcutDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ShortcutDescription.RightToLeft")));
            this.shortcutDescription.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("ShortcutDescription.ScrollBars")));
            this.shortcutDescription.Size = ((System.Drawing.Size)(resources.GetObject("ShortcutDescription.Size")));
            this.shortcutDescription.TabIndex = ((int)(resources.GetObject("ShortcutDescription.TabIndex")));
            this.shortcutDescription.Text = resources.GetString("ShortcutDescription.Text");
            this.shortcutDescription.Visible = ((bool)(resources.GetObject("ShortcutDescription.Visible")));
            this.shortcutDescription.WordWrap = ((bool)(resources.GetObject("ShortcutDescription.WordWrap")));
            this.shortcutDescription.ZoomFactor = ((float)(resources.GetObject("ShortcutDescription.ZoomFactor")));
            //
            // label3
            //
            this.Label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
            this.Label3.AccessibleName = resources.GetString("label3.AccessibleName");
            this.Label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
            this.Label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
            this.Label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
            this.Label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
            this.Label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
            this.Label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
            this.Label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
            this.Label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
            this.Label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
            this.Label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
            this.Label3.Name = "label3";
            this.Label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
            this.Label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
            this.Label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
            this.Label3.Text = resources.GetString("label3.Text");
            this.Label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
            this.Label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
            //
            // label2
            //
            this.Label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
            this.Label2.AccessibleName = resources.GetString("label2.AccessibleName");
            this.Label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
            this.Label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
            this.Label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
            this.Label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
            this.Label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
            this.Label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.Label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
            this.Label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
            this.Label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
            this.Label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
            this.Label2.Name = "label2";
            this.Label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
            this.Label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
            this.Label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
            this.Label2.Text = resources.GetString("label2.Text");
            this.Label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
            this.Label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
            //
            // RegistryOrganizer
            //
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnOk;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.bkgrPanel);
            this.Controls.Add(this.pnlBottom);
            this.DockPadding.All = 10;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "RegistryOrganizer";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.pnlBottom.ResumeLayout(false);
            this.bkgrPanel.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Assumes every node in the tree is a ShortcutNode. Returns null when nothing is selected.
        /// </summary>
        private IShortcutItem CurrentItem()
        {
            if ( treeView.SelectedNode == null )
                return null;
            return (treeView.SelectedNode as ShortcutNode).GetShortcut();
        }

        /// <summary>
        /// Handles both the New Tree and the New Folder menu entries. The new folder goes under the
        /// selected item and, once pasted, its node becomes the selection.
        /// </summary>
        private void OnNewTree(object sender, System.EventArgs e)
        {
            IShortcutItem rootItem = CurrentItem();
            if ( rootItem != null )
            {
                // Items created directly under the root get the tree name. Items created anywhere
                // else get the folder name.
                String name = IsRootFolder(rootItem.Id) ? PatternResources.GetString("$dlg_pattern_orginizer_new_tree_name") : PatternResources.GetString("$dlg_pattern_orginizer_new_folder_name");
                IShortcutItem newItem = rootItem.CreateFolder( name );
                // If CanPaste refuses, the item goes into neither the repository nor the tree, and
                // the edit flag stays unchanged.
                if ( rootItem.CanPaste(newItem) )
                {
                    rootItem.Paste(newItem, null);
                    AddNode(treeView.SelectedNode, newItem, true);
                    m_bEditFlag = true;
                }
            }
        }

        private void OnNewShortcut(object sender, System.EventArgs e)
        {
            IShortcutItem rootItem = CurrentItem();
            if ( rootItem != null )
            {
                // The first item is created before the dialog opens so CanPaste can be checked
                // against it. It is reused for the first selected UPID.
                IShortcutItem newItem = rootItem.CreatePattern( PatternResources.GetString("$dlg_pattern_orginizer_new_pattern_name"), "");
                if ( rootItem.CanPaste(newItem) )
                {
                    // A null UPID preselects no row in the registry dialog.
                    PatternRegistryDialog dlg = new PatternRegistryDialog( null );
                    DialogResult result = dlg.ShowDialog(this);
                    if ( result == DialogResult.OK )
                    {
                        String upids = dlg.SelectedPatternUpids;
                        // Captured before the loop, because AddNode selects each new node. Without
                        // it, the second shortcut would be added under the first instead of beside
                        // it.
                        TreeNode selectedNode = treeView.SelectedNode;
                        // upids is null when OK was pressed with no row selected, and then nothing
                        // is pasted.
                        if ( upids != null )
                        {
                            // SelectedPatternUpids is a comma-separated list. Each entry becomes
                            // its own shortcut under the same parent node.
                            String[] values = upids.Split(new char[] {','});
                            // For example, "A,B" runs two passes. The first fills the item made
                            // before the dialog, the second creates a new one, and both go under
                            // selectedNode.
                            for ( int i = 0; i < values.Length; i++ )
                            {
                                // From the second UPID onward, a fresh item is created for each
                                // entry.
                                if ( i > 0 )
                                    newItem = rootItem.CreatePattern( PatternResources.GetString("$dlg_pattern_orginizer_new_pattern_name"), "");
                                newItem.RegistryItem = PatternRegistry.GetRegistry().FindItem(values[i]);
                                shortcutPropertyGrid.Refresh();
                                SetDescriptionText(newItem);
                                // Requires FindItem to resolve the UPID, because the name is read
                                // from the registry item.
                                newItem.Name = newItem.RegistryItem.Name;
                                rootItem.Paste(newItem, null);
                                AddNode(selectedNode, newItem, true);
                                m_bEditFlag = true;
                            }
                        }
                    }
                    // Reached whether the dialog returned OK or Cancel, once CanPaste has passed.
                    dlg.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the registry dialog preselected on the item's current UPID and replaces the item's
        /// registry item with the single one chosen.
        /// </summary>
        private void OnAssign(object sender, System.EventArgs e)
        {
            IShortcutItem rootItem = CurrentItem();
            if ( rootItem != null )
            {
                String upid = rootItem.UPID;
                PatternRegistryDialog dlg = new PatternRegistryDialog( upid );
                DialogResult result = dlg.ShowDialog(this);
                if ( result == DialogResult.OK )
                {
                    String upids = dlg.SelectedPatternUpids;
                    // Only a single UPID is accepted. When several patterns are selected, nothing
                    // is assigned and the edit flag stays unchanged.
                    if ( upids != null && upids.IndexOf(',') < 0 )
                    {
                        // Unlike OnNewShortcut, this leaves the item's Name as it was. Only the
                        // registry item and the description change.
                        rootItem.RegistryItem = PatternRegistry.GetRegistry().FindItem(upids);
                        shortcutPropertyGrid.Refresh();
                        SetDescriptionText(rootItem);
                        m_bEditFlag = true;
                    }
                }
                dlg.Dispose();
            }
        }

        /// <summary>
        /// The item is deleted from the registry at once, but its reference is kept in
        /// m_itemBeingCut. Paste rebuilds copies from it and can be repeated any number of times.
        /// </summary>
        private void OnCut(object sender, System.EventArgs e)
        {
            m_itemBeingCut = CurrentItem();
            if ( m_itemBeingCut != null )
            {
                // The repository item is removed before the node. From here on, the item is
                // reachable only through m_itemBeingCut.
                m_itemBeingCut.Delete();
                treeView.BeginUpdate();
                // Must run before Remove, because FindNeighborNode looks for the selected node
                // among its parent's children.
                TreeNode neighbor = FindNeighborNode();
                treeView.SelectedNode.Remove();
                treeView.SelectedNode = neighbor;
                m_bEditFlag = true;
                treeView.EndUpdate();
            }
        }

        private void OnCopy(object sender, System.EventArgs e)
        {
            // Stores only a reference. Paste copies whatever state the item has at paste time.
            m_itemBeingCut = CurrentItem();
        }

        private void OnPaste(object sender, System.EventArgs e)
        {
            // OnPaste is wired only to the Paste menu entry, which GetTreeMenu and GetNewNodeMenu
            // enable only while m_itemBeingCut is set.
            IShortcutItem currentItem = CurrentItem();
            if ( currentItem != null )
            {
                TreeNode curNode = treeView.SelectedNode;
                // A shortcut cannot hold children, so pasting onto one targets its parent item and
                // parent node instead.
                if (PatternShortcutType.Shortcut.Equals(currentItem.Type))
                {
                    currentItem = currentItem.Parent;
                    curNode = curNode.Parent;
                }

                treeView.BeginUpdate();
                // The table lives only for the duration of one paste and is cleared afterwards, so
                // a later paste of the same source creates fresh copies.
                m_pastedItems = new Hashtable();
                PasteRecursive( curNode, currentItem, m_itemBeingCut );
                treeView.EndUpdate();
                m_bEditFlag = true;
                m_pastedItems = null;
            }
        }

        /// <summary>
        /// Copies pasteItem under currentItem and mirrors each new entry under curNode. Shortcuts
        /// are always duplicated. A folder is merged into an existing sibling folder of the same
        /// name, and only a new folder is created when none matches. Every item created or reused
        /// here is recorded in m_pastedItems so it is never pasted again. For example, pasting
        /// folder A onto A itself creates A/A. The loop over A's children then reaches A/A, and the
        /// table stops it from recursing into itself.
        /// </summary>
        private void PasteRecursive( TreeNode curNode, IShortcutItem currentItem, IShortcutItem pasteItem )
        {
            // Stops the recursion when pasteItem was produced by this same paste. Without this
            // check, pasting into the copied folder or one of its descendants would keep copying
            // its own output.
            if ( m_pastedItems.Contains(pasteItem) )
                return;
            if ( PatternShortcutType.Shortcut.Equals(pasteItem.Type) )
            {
                // A shortcut with no registry item is recreated with an empty UPID.
                String upid = "";
                if ( pasteItem.RegistryItem != null )
                    upid = pasteItem.RegistryItem.UPID;
                IShortcutItem pasting = currentItem.CreatePattern( pasteItem.Name, upid );
                // Recorded before it is pasted, so if the copy lands in a folder whose children
                // are being walked, it is skipped when reached.
                m_pastedItems.Add(pasting, "");
                currentItem.Paste(pasting, null);
                AddNode(curNode, pasting, true);
            }
            else
            {
                IShortcutItem child = null;
                for ( int i = 0; i < currentItem.Count; i++ )
                {
                    // Matching is by folder name and type only. A shortcut with the same name
                    // never absorbs a pasted folder.
                    if ( PatternShortcutType.Folder.Equals(currentItem[i].Type) && currentItem[i].Name.Equals( pasteItem.Name ) )
                    {
                        child = currentItem[i];
                        // Moves curNode onto the tree node of the matched folder, so the pasted
                        // children appear beneath it rather than beside it.
                        for ( int j = 0; j < curNode.Nodes.Count; j++ )
                        {
                            TreeNode testNode = curNode.Nodes[j];
                            // Assumes every child node is a ShortcutNode, as CurrentItem does.
                            IShortcutItem childItem = (testNode as ShortcutNode).GetShortcut();
                            if ( childItem.Equals(child) )
                            {
                                curNode = testNode;
                                break;
                            }
                        }
                        break;
                    }
                }
                if ( child == null )
                {
                    child = currentItem.CreateFolder( pasteItem.Name );
                    currentItem.Paste(child, null);
                    // AddNode selects the new folder node here, as it does each new shortcut node,
                    // so after a paste the selection ends on the last node created.
                    curNode = AddNode( curNode, child, true );
                }
                // Recorded for both a reused and a newly created folder.
                m_pastedItems.Add(child, "");

                currentItem = child;
                // pasteItem.Count is read again on every pass. When pasting into the source
                // folder, it grows as copies are added, and the table check skips those copies.
                for ( int i = 0; i < pasteItem.Count; i++ )
                    PasteRecursive( curNode, child, pasteItem[i] );
            }
        }

        /// <summary>
        /// Takes the same steps as OnCut but does not store the item in m_itemBeingCut.
        /// </summary>
        private void OnDelete(object sender, System.EventArgs e)
        {
            IShortcutItem currentItem = CurrentItem();
            if ( currentItem != null )
            {
                currentItem.Delete();
                treeView.BeginUpdate();
                // Must run before Remove, for the same reason as in OnCut.
                TreeNode neighbor = FindNeighborNode();
                treeView.SelectedNode.Remove();
                treeView.SelectedNode = neighbor;
                m_bEditFlag = true;
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the next sibling, otherwise the previous sibling, otherwise the parent. Returns
        /// null for a top-level node, which has no parent.
        /// </summary>
        private TreeNode FindNeighborNode()
        {
            TreeNode parentNode = treeView.SelectedNode.Parent;
            if ( parentNode != null )
            {
                int index = -1;
                for ( int i = 0; i < parentNode.Nodes.Count; i++ )
                {
                    if ( parentNode.Nodes[i] == treeView.SelectedNode )
                    {
                        index = i;
                        break;
                    }
                }
                // index stays -1 only when the selected node is not found among its parent's
                // children, and then the parent itself is returned.
                if ( index >= 0 )
                {
                    // For children a, b and c: b gives c, c gives b, and an only child gives its
                    // parent.
                    if ( index + 1 < parentNode.Nodes.Count )
                        parentNode = parentNode.Nodes[index+1];
                    else if ( index > 0 )
                        parentNode = parentNode.Nodes[index-1];
                }
            }
            return parentNode;
        }

        private void OnSort(object sender, System.EventArgs e)
        {
            IShortcutItem currentItem = CurrentItem();
            if ( currentItem != null )
            {
                // The repository item is sorted first, and the nodes are rebuilt from it, so the
                // tree shows the order the repository now holds.
                currentItem.Sort();
                treeView.BeginUpdate();
                // Child nodes are discarded and rebuilt in the new order of the sorted item.
                treeView.SelectedNode.Nodes.Clear();
                // AddChildren walks the whole subtree, so grandchildren are rebuilt as well as
                // direct children.
                AddChildren( treeView.SelectedNode, currentItem );
                m_bEditFlag = true;
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Traverse all pattern registry from the very root folder, and build the tree node contents.
        /// </summary>
        private void RefreshTree()
        {
            // Rebuilds the whole tree from the registry root, then selects and expands the root.
            this.treeView.BeginUpdate();
            treeView.Nodes.Clear();
            IShortcutItem root = PatternRegistry.GetShortcutRepository().Root;
            TreeNode rootNode = SetupRootNode();
            AddChildren( rootNode, root );
            treeView.SelectedNode = rootNode;
            rootNode.Expand();
            this.treeView.EndUpdate();
        }

        private TreeNode SetupRootNode()
        {
            IShortcutItem root = PatternRegistry.GetShortcutRepository().Root;
            // The node is created from the Id alone. Later handlers go back to the repository for
            // the item.
            TreeNode rootNode = new ShortcutNode(root.Id);
            treeView.Nodes.Add( rootNode );
            return rootNode;
        }

        /// <summary>
        /// Passing selected as true moves the selection to the new node, which also rebuilds the
        /// popup menu for it.
        /// </summary>
        private TreeNode AddNode( TreeNode parentNode, IShortcutItem item, bool selected )
        {
            TreeNode newNode = new ShortcutNode(item.Id);
            parentNode.Nodes.Add( newNode );
            if ( selected )
                treeView.SelectedNode = newNode;
            return newNode;
        }

        /// <summary>
        /// Depth-first traversal. Nodes added here are never selected, so the selection is left as
        /// it was.
        /// </summary>
        private void AddChildren( TreeNode parentNode, IShortcutItem rootItem )
        {
            // Count is read once, so children added while the walk runs are not visited. A leaf
            // returns at once, which ends the recursion.
            int cnt = rootItem.Count;
            if ( cnt == 0 )
                return;

            for ( int i = 0; i < cnt; i++ )
            {
                IShortcutItem child = rootItem[i];
                TreeNode newNode = AddNode(parentNode, child, false);
                AddChildren( newNode, child );
            }
        }

        private void SetDescriptionText(IShortcutItem currentItem)
        {
            IRegistryItem registryItem = currentItem.RegistryItem;
            // An item without a registry item shows an empty description.
            String descText = registryItem == null ? "" : currentItem.RegistryItem.Description;
            this.shortcutDescription.Clear();
            // A description beginning with the RTF header is loaded as rich text. Any other
            // description is converted from HTML to plain text.
            if ( descText.StartsWith(@"{\rtf1\") )
            {
                this.shortcutDescription.Rtf = descText;
            }
            else
                this.shortcutDescription.Text = HtmlUtil.convertHtmlText(descText);
        }

        /// <summary>
        /// Builds the menu for a shortcut node: Assign, Cut, Copy, Paste and Delete, in that order.
        /// Each Create method appends its entry to popupMenu, so the order of the calls is the menu
        /// order. The returned item is used only to set Enabled.
        /// </summary>
        private ContextMenu GetTreeMenu( int itemId )
        {
            popupMenu.MenuItems.Clear();
            VsStyleMenuItem menuItem = CreateAssignMenuItem();
            menuItem.Enabled = true;

            menuItem = CreateCutMenuItem();
            menuItem.Enabled = true;
            menuItem = CreateCopyMenuItem();
            menuItem.Enabled = true;

            menuItem = CreatePasteMenuItem();
            menuItem.Enabled = (null != m_itemBeingCut);
            menuItem = CreateDeleteMenuItem();
            menuItem.Enabled = true;

            return popupMenu;
        }

        /// <summary>
        /// Builds the menu for a folder node. The root gets only New Tree, Paste and Sort, without
        /// Cut, Copy or Delete. The separator is added only when something precedes it.
        /// </summary>
        private ContextMenu GetNewNodeMenu( int itemId )
        {
            popupMenu.MenuItems.Clear();

            VsStyleMenuItem menuItem;
            bool itemAdded = true;

            // For a folder node the menu is New Folder, New Shortcut, separator, Cut, Copy, Paste,
            // Delete, Sort. For the root it is New Tree, Paste, Sort.
            if ( IsRootFolder(itemId) )
            {
                menuItem = CreateNewTreeMenuItem();
                itemAdded = false;
            }
            else if ( IsFolder(itemId) )
            {
                menuItem = CreateNewFolderMenuItem();
                menuItem = CreateNewShortcutMenuItem();
            }
            else
            {
                menuItem = CreateNewFolderMenuItem();
                menuItem = CreateNewShortcutMenuItem();
            }
            if ( itemAdded )
            {
                if ( popupMenu.MenuItems.Count > 0 )
                    popupMenu.MenuItems.Add(new VsStyleMenuItem("-"));

                menuItem = CreateCutMenuItem();
                menuItem.Enabled = true;
                menuItem = CreateCopyMenuItem();
                menuItem.Enabled = true;
            }

            menuItem = CreatePasteMenuItem();
            menuItem.Enabled = (null != m_itemBeingCut);
            if ( itemAdded )
                menuItem = CreateDeleteMenuItem();
            menuItem = CreateSortMenuItem();

            return popupMenu;
        }

        private VsStyleMenuItem CreateNewFolderMenuItem()
        {
            // Shares OnNewTree with New Tree. OnNewTree picks the default name by whether the
            // selected item is the root.
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_newfolder"), new System.EventHandler(this.OnNewTree));
            menuItem.Icon = imageList1.Images[0];
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }
        private VsStyleMenuItem CreateNewTreeMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_newtree"), new System.EventHandler(this.OnNewTree));
            menuItem.Icon = imageList1.Images[0];
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private VsStyleMenuItem CreateNewShortcutMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_newshortcut"), new System.EventHandler(this.OnNewShortcut));
            menuItem.Icon = imageList1.Images[2];
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private VsStyleMenuItem CreateDeleteMenuItem()
        {
            // Because popupMenu is the tree's ContextMenu, the Del, Ctrl+X, Ctrl+C and Ctrl+V keys
            // reach these handlers while the tree has focus, but only for entries present and
            // enabled in the current menu.
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_delete"), new System.EventHandler(this.OnDelete), Shortcut.Del );
            menuItem.Icon = ResManager.CoreResourceProvider().GetBitmap( "menu_delete" );
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private VsStyleMenuItem CreateCutMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_cut"), new System.EventHandler(this.OnCut), Shortcut.CtrlX);
            menuItem.Icon = ResManager.CoreResourceProvider().GetBitmap("mn_cut" );
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private VsStyleMenuItem CreateCopyMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_copy"), new System.EventHandler(this.OnCopy), Shortcut.CtrlC );
            menuItem.Icon = ResManager.CoreResourceProvider().GetBitmap("mn_copy" );
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }
        private VsStyleMenuItem CreatePasteMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_paste"), new System.EventHandler(this.OnPaste), Shortcut.CtrlV );
            menuItem.Icon = ResManager.CoreResourceProvider().GetBitmap("mn_paste" );
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private VsStyleMenuItem CreateSortMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_sort"), new System.EventHandler(this.OnSort));
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }
        private VsStyleMenuItem CreateAssignMenuItem()
        {
            VsStyleMenuItem menuItem = new VsStyleMenuItem( PatternResources.GetString("$dlg_pattern_orginizer_popup_assign"), new System.EventHandler(this.OnAssign));
            menuItem.Icon = imageList1.Images[2];
            popupMenu.MenuItems.Add(menuItem);
            return menuItem;
        }

        private bool IsRootFolder(int id)
        {
            // The repository root is fetched again on each call and compared by Id.
            return id == PatternRegistry.GetShortcutRepository().Root.Id;
        }

        /// <summary>
        /// True only for direct children of the root. The root itself and deeper items return
        /// false.
        /// </summary>
        private bool IsFolder(int id)
        {
            if ( IsRootFolder(id) )
                return false;
            IShortcutItem item = PatternRegistry.GetShortcutRepository().Find(id);
            // Parent is read without a check, so id must belong to a non-root item that Find can
            // resolve.
            return IsRootFolder(item.Parent.Id);
        }

        /// <summary>
        /// Both menu builders fill popupMenu in place, and the tree already uses it, so their
        /// return values are not needed. GetNewNodeMenu uses the id to tell the root apart from its
        /// children.
        /// </summary>
        private void RefreshPopupMenu(IShortcutItem newItem)
        {
            int id = newItem.Id;
            if ( newItem.Type == PatternShortcutType.Folder )
                GetNewNodeMenu(id);
            else
                GetTreeMenu(id);
        }

        #endregion Methods


        #region Handlers

        private void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Tag holds the shortcut item Id as an int. The item is looked up in the registry by
            // that Id.
            int selectedNodeId = (int)e.Node.Tag;
            IShortcutItem currentItem = PatternRegistry.GetShortcutRepository().Find(selectedNodeId);
            // The grid edits a ShorcutItemWrapper around the item rather than the item itself.
            // Each edit raises OnPropertyGridPropertyValueChanged.
            this.shortcutPropertyGrid.SelectedObject = new ShorcutItemWrapper(currentItem);
            SetDescriptionText(currentItem);
            // The root's properties are shown but cannot be edited.
            if ( IsRootFolder(selectedNodeId) )
            {
                this.shortcutPropertyGrid.Enabled = false;
            }
            else
            {
                this.shortcutPropertyGrid.Enabled = true;
            }
            this.shortcutPropertyGrid.Refresh();
        }
        /// <summary>
        /// The tree is built on Load, after the constructor has cleared m_bEditFlag. Building and
        /// selecting the root set no flag, so an unchanged dialog closes without asking.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            RefreshTree();
            // Gives the tree focus, so the menu shortcut keys work right away.
            treeView.Select();
        }
        /// <summary>
        /// Rebuilds the shared popupMenu for the node about to be selected. This means the context
        /// menu attached to the tree always matches the current selection.
        /// </summary>
        private void TreeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            ShortcutNode node = e.Node as ShortcutNode;
            // e.Node is the node about to become selected, so the menu matches it by the time the
            // selection changes.
            IShortcutItem oldItem = node.GetShortcut();
            RefreshPopupMenu(oldItem);
        }

        /// <summary>
        /// Select the node under the mouse.
        /// </summary>
        private void TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-clicking also selects the node under the mouse. That selection triggers
            // BeforeSelect, so the context menu targets the clicked node.
            TreeNode node = treeView.GetNodeAt( e.X, e.Y );
            // A click on empty space leaves the selection and the menu unchanged.
            if ( node == null )
                return;
            treeView.SelectedNode = node;
        }
        private void TreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void OnPropertyGridPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Any edit in the property grid marks the dialog as changed and refreshes the selected
            // node's display from its item.
            treeView.BeginUpdate();
            m_bEditFlag = true;

            (treeView.SelectedNode as ShortcutNode).SetTreeNodeProperties();

            treeView.Refresh();
            treeView.EndUpdate();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Closing is never cancelled here.
            e.Cancel = false;
            // With no edits, the form closes without asking and nothing is saved.
            if ( m_bEditFlag )
            {
                String message = PatternResources.GetString( "$dlg_pattern_orginizer_message_save" );
                String title = PatternResources.GetString( "$dlg_pattern_orginizer_message_confirm" );
                DialogResult result = MessageBox.Show( message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
                // Yes calls Save, and calls SaveAll only when Save returns false. Any other answer
                // calls SaveAll. Both SaveAll calls require the shortcut registry to be a
                // PatternOrganizer.
                if ( DialogResult.Yes == result )
                {
                    if ( !PatternRegistry.GetShortcutRepository().Save() )
                    {
                        ((PatternOrganizer) PatternRegistry.GetShortcutRepository()).SaveAll();
                        return ;
                    }
                }
                else
                {
                    ((PatternOrganizer) PatternRegistry.GetShortcutRepository()).SaveAll();
                }
            }
        }

        # endregion Handlers


        #region Members

        /// <summary>
        /// Set by every handler that changes the repository or a property, cleared only at the end
        /// of the constructor, and read by OnClosing.
        /// </summary>
        private bool m_bEditFlag;
        /// <summary>
        /// Set by both Cut and Copy and never cleared, so one source can be pasted repeatedly.
        /// After a Cut, it refers to an item already deleted from the repository.
        /// </summary>
        private IShortcutItem m_itemBeingCut;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel bkgrPanel;
        private System.Windows.Forms.Splitter vertSplitter;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.PropertyGrid shortcutPropertyGrid;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.RichTextBox shortcutDescription;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ContextMenu popupMenu;
        /// <summary>
        /// Non-null only while OnPaste runs. Its keys are the items created or reused by that
        /// paste, and only the keys are read.
        /// </summary>
        private Hashtable m_pastedItems = null;

        #endregion Members

        #region Resource Strings

        /// <summary>
        /// Texts here come from PatternResources rather than the form's resource file.
        /// </summary>
        private void SetInitialValues()
        {
            this.btnOk.Text = PatternResources.GetString("$dlg_pattern_orginizer_ok");
            this.Label1.Text = PatternResources.GetString("$dlg_pattern_orginizer_tree");
            this.Label3.Text = PatternResources.GetString("$dlg_pattern_orginizer_description");
            this.Label2.Text = PatternResources.GetString("$dlg_pattern_orginizer_properties");
            this.Text = PatternResources.GetString("$dlg_pattern_orginizer_title");
        }

        /// <summary>
        /// Expanding or collapsing a node is passed to the node's UpdateSettings.
        /// </summary>
        private void treeView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            (e.Node as ShortcutNode).UpdateSettings();
        }

        private void treeView_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            (e.Node as ShortcutNode).UpdateSettings();
        }

        private void OnHelp(object sender, System.EventArgs e)
        {
            // Opens this dialog's help topic by keyword, through the IDE service taken from the
            // service provider on each click.
            IIdeService ideService = Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService( typeof(IIdeService) ) as IIdeService;
            ideService.ShowHelpTopicFromKeyword("Help.Topic.PatternOrganizerDialog");
        }

        #endregion Resource Strings
    }
}
