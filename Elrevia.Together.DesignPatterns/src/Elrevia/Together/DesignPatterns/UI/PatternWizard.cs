/*
 * Provides a modal Windows Forms dialog for choosing a design pattern from a registry tree,
 * editing its properties and applying it to the model element the dialog was opened for. The
 * constructor reads the action context into the element, link ends, bounds and project language.
 * It then fills the root combo box and builds the tree. Each rebuild releases the previous
 * shortcut view, registers a new filtered view and copies its nodes into the TreeView. Each
 * refresh then updates, in fixed order, the description, the property panel with its errors and
 * the OK button. The selected pattern instance is cached by UPID, so edits survive reselecting it.
 */
namespace Elrevia.Together.DesignPatterns.UI {
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Threading;
  using Elrevia.Together.InternalAPI.Util;
  using Elrevia.Together.OpenAPI3.Actions;
  using Elrevia.Together.OpenAPI3.DesignPatterns;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Utils;
  using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
  using Elrevia.Together.DesignPatterns.InternalAPI.Utils;
  using Elrevia.Together.DesignPatterns.Model.Utils;
  using Pattern     = Elrevia.Together.OpenAPI3.DesignPatterns.IPattern;
  using PatternView = IShortcutTree;

  /// <summary>
  /// Modal dialog for picking and applying a pattern. The tree is rebuilt whenever the category or
  /// the root filter changes. Closing with OK stays open until Apply succeeds.
  /// </summary>
  public class PatternWizard : System.Windows.Forms.Form {
    /// <summary>
    /// Localized text of the extra combo entry that stands for no subroot filter. removePatternView
    /// compares the selected item to this string to decide whether to add the subroot criterion.
    /// </summary>
    private static string allTrees  = PatternResources.GetString("$dlg_pattern_wizard_all_trees");
    private         IContainer          components;
    /// <summary>
    /// Filtered view currently registered with the shortcut repository. It is released through
    /// RemoveView before each replacement and in Dispose. It stays null when no entity could be
    /// resolved, and then the tree is empty.
    /// </summary>
    private         PatternView         pwView                = null;
    /// <summary>
    /// Created together on the first shown error and released in Dispose: f1 for the stage heading,
    /// f2 for the labels and f3 for the values.
    /// </summary>
    private         Font                f1, f2, f3;
    /// <summary>
    /// Taken from the context subject or, without one, from the diagram. While it is null no view
    /// is built and Apply is never attempted.
    /// </summary>
    private         Element             lastModelElement      = null;
    /// <summary>
    /// Instance returned for lastUPID. It is reused instead of asking the manager again, and null
    /// can be cached here too.
    /// </summary>
    private         Pattern             pwLastPattern         = null;
    private         string              lastUPID              = null;
    private         ImageList           imglistNodeImages;
    /// <summary>
    /// Entity the pattern is placed into. removePatternView may replace it with the diagram's
    /// parent.
    /// </summary>
    private         Entity              owner                 = null;
    private         Entity              ownerClassDiagram     = null;
    /// <summary>
    /// Link ends resolved from the context's Source and Destination parameters. An owner together
    /// with a destination makes updateOkButton check link creation.
    /// </summary>
    private         Entity              source                = null;
    private         Entity              destination           = null;
    private         System.Windows.Forms.Panel panel1;
    private         System.Windows.Forms.Button btnCancel;
    private         System.Windows.Forms.Button btnOk;
    private         System.Windows.Forms.GroupBox divider;
    private         System.Windows.Forms.Panel BkgrPanel;
    private         System.Windows.Forms.Panel panel2;
    private         System.Windows.Forms.Panel TreeViewPanel;
    private         System.Windows.Forms.Panel PropPanel;
    private         System.Windows.Forms.Splitter splitter2;
    private         System.Windows.Forms.Label label4;
    private         System.Windows.Forms.Splitter horizSplitter;
    private         System.Windows.Forms.Panel DescrPanel;
    private         System.Windows.Forms.TabControl tabctrlInfo;
    private         System.Windows.Forms.TabPage tabpageDescription;
    RichTextBox rtbxDescription;
    private         System.Windows.Forms.TabPage tabpageErrors;
    RichTextBox rtbxErrors;
    private         System.Windows.Forms.ComboBox cbxPatternsRoots;
    private         System.Windows.Forms.Label label5;
    private         System.Windows.Forms.Label label1;
    private         System.Windows.Forms.TreeView trvPatterns;
    /// <summary>
    /// True after buildErrorsView wrote any text. While it is true updateOkButton keeps OK
    /// disabled.
    /// </summary>
    Boolean         lastHasErrors         = false;
    /// <summary>
    /// Set once Apply has been attempted, and cleared again by createPatternUI.
    /// </summary>
    Boolean         IsOkButtonDisable     = false;
    /// <summary>
    /// Stays empty when no project is found, and an empty value adds no language criterion.
    /// </summary>
    string          language              = "";
    Panel pnlPatternProperties;
    Rectangle       BoundsForCreation    = Rectangle.Empty;

    /// <summary>
    /// Zero means no category filter.
    /// </summary>
    PatternCategory category;

    /// <summary>
    /// At startup createView runs twice: once from the combo event raised inside buildPatternsView
    /// and once explicitly at the end. Each pass releases the view of the previous one.
    /// </summary>
    public PatternWizard(
      IActionContext objContext,
      PatternCategory category
    ) {
      // Aligns the UI culture with the formatting culture before InitializeComponent reads the
      // localized resources. Moving it later would load the designer resources in the old UI
      // culture.
      Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
      this.InitializeComponent();
      this.localizeTexts();
      // Set before buildPatternsView, because the combo event raised there already builds a view
      // filtered by category.
      this.category = category;
      // Must run before buildPatternsView. Selecting the default root there raises
      // SelectedIndexChanged, which runs createView, and that needs lastModelElement and language.
      this.extractDescriptionForShape( objContext );
      this.buildPatternsView();
      this.createView();
    }

    /// <summary>
    /// The shortcut view is released before the components, so the repository drops it when the
    /// form goes away. f2 and f3 are only ever created with f1, so testing f1 covers all three.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing && pwView != null ) {
        PatternRegistry.GetShortcutRepository().RemoveView( pwView );
        pwView = null;
      }
      if( disposing && (components != null) ) {
        components.Dispose();
      }
      if( disposing && f1 != null ) {
        f1.Dispose();
        f2.Dispose();
        f3.Dispose();
      }
      base.Dispose( disposing );
    }

    #region designer code
    /// <summary>
    /// Designer texts are overwritten by localizeTexts right after this returns.
    /// </summary>
    private void InitializeComponent() {
      components              = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PatternWizard));
      this.panel1             = new System.Windows.Forms.Panel();
      this.btnCancel          = new System.Windows.Forms.Button();
      this.btnOk              = new System.Windows.Forms.Button();
      this.divider            = new System.Windows.Forms.GroupBox();
      this.BkgrPanel          = new System.Windows.Forms.Panel();
      this.TreeViewPanel      = new System.Windows.Forms.Panel();
      this.trvPatterns        = new System.Windows.Forms.TreeView();
      this.imglistNodeImages  = new System.Windows.Forms.ImageList(this.components);
      this.label1             = new System.Windows.Forms.Label();
      this.cbxPatternsRoots   = new System.Windows.Forms.ComboBox();
      this.label5             = new System.Windows.Forms.Label();
      this.splitter2          = new System.Windows.Forms.Splitter();
      this.PropPanel          = new System.Windows.Forms.Panel();
      this.pnlPatternProperties = new System.Windows.Forms.Panel();
      this.label4             = new System.Windows.Forms.Label();
      this.horizSplitter      = new System.Windows.Forms.Splitter();
      this.panel2             = new System.Windows.Forms.Panel();
      this.DescrPanel         = new System.Windows.Forms.Panel();
      this.tabctrlInfo        = new System.Windows.Forms.TabControl();
      this.tabpageDescription = new System.Windows.Forms.TabPage();
      this.rtbxDescription    = new System.Windows.Forms.RichTextBox();
      this.tabpageErrors      = new System.Windows.Forms.TabPage();
      this.rtbxErrors         = new System.Windows.Forms.RichTextBox();
      this.panel1.SuspendLayout();
      this.BkgrPanel.SuspendLayout();
      this.panel2.SuspendLayout();
      this.TreeViewPanel.SuspendLayout();
      this.PropPanel.SuspendLayout();
      this.DescrPanel.SuspendLayout();
      this.tabctrlInfo.SuspendLayout();
      this.tabpageDescription.SuspendLayout();
      this.tabpageErrors.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.AccessibleDescription = resources.GetString("PnlBottom.AccessibleDescription");
      this.panel1.AccessibleName = resources.GetString("PnlBottom.AccessibleName");
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PnlBottom.Anchor")));
      this.panel1.AutoScroll = ((bool)(resources.GetObject("PnlBottom.AutoScroll")));
      this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMargin")));
      this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMinSize")));
      this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlBottom.BackgroundImage")));
      this.panel1.Controls.Add(this.btnCancel);
      this.panel1.Controls.Add(this.btnOk);
      this.panel1.Controls.Add(this.divider);
      this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PnlBottom.Dock")));
      this.panel1.Enabled = ((bool)(resources.GetObject("PnlBottom.Enabled")));
      this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("PnlBottom.Font")));
      this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PnlBottom.ImeMode")));
      this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("PnlBottom.Location")));
      this.panel1.Name = "PnlBottom";
      this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PnlBottom.RightToLeft")));
      this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("PnlBottom.Size")));
      this.panel1.TabIndex = ((int)(resources.GetObject("PnlBottom.TabIndex")));
      this.panel1.Text = resources.GetString("PnlBottom.Text");
      this.panel1.Visible = ((bool)(resources.GetObject("PnlBottom.Visible")));
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleDescription = resources.GetString("BtnCancel.AccessibleDescription");
      this.btnCancel.AccessibleName = resources.GetString("BtnCancel.AccessibleName");
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnCancel.Anchor")));
      this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.BackgroundImage")));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnCancel.Dock")));
      this.btnCancel.Enabled = ((bool)(resources.GetObject("BtnCancel.Enabled")));
      this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnCancel.FlatStyle")));
      this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("BtnCancel.Font")));
      this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
      this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.ImageAlign")));
      this.btnCancel.ImageIndex = ((int)(resources.GetObject("BtnCancel.ImageIndex")));
      this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnCancel.ImeMode")));
      this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("BtnCancel.Location")));
      this.btnCancel.Name = "BtnCancel";
      this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnCancel.RightToLeft")));
      this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("BtnCancel.Size")));
      this.btnCancel.TabIndex = ((int)(resources.GetObject("BtnCancel.TabIndex")));
      this.btnCancel.Text = resources.GetString("BtnCancel.Text");
      this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.TextAlign")));
      this.btnCancel.Visible = ((bool)(resources.GetObject("BtnCancel.Visible")));
      // 
      // btnOk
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
      // divider
      // 
      this.divider.AccessibleDescription = resources.GetString("divider.AccessibleDescription");
      this.divider.AccessibleName = resources.GetString("divider.AccessibleName");
      this.divider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("divider.Anchor")));
      this.divider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("divider.BackgroundImage")));
      this.divider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("divider.Dock")));
      this.divider.Enabled = ((bool)(resources.GetObject("divider.Enabled")));
      this.divider.Font = ((System.Drawing.Font)(resources.GetObject("divider.Font")));
      this.divider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("divider.ImeMode")));
      this.divider.Location = ((System.Drawing.Point)(resources.GetObject("divider.Location")));
      this.divider.Name = "divider";
      this.divider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("divider.RightToLeft")));
      this.divider.Size = ((System.Drawing.Size)(resources.GetObject("divider.Size")));
      this.divider.TabIndex = ((int)(resources.GetObject("divider.TabIndex")));
      this.divider.TabStop = false;
      this.divider.Text = resources.GetString("divider.Text");
      this.divider.Visible = ((bool)(resources.GetObject("divider.Visible")));
      // 
      // BkgrPanel
      // 
      this.BkgrPanel.AccessibleDescription = resources.GetString("BkgrPanel.AccessibleDescription");
      this.BkgrPanel.AccessibleName = resources.GetString("BkgrPanel.AccessibleName");
      this.BkgrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BkgrPanel.Anchor")));
      this.BkgrPanel.AutoScroll = ((bool)(resources.GetObject("BkgrPanel.AutoScroll")));
      this.BkgrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMargin")));
      this.BkgrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMinSize")));
      this.BkgrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BkgrPanel.BackgroundImage")));
      this.BkgrPanel.Controls.Add(this.panel2);
      this.BkgrPanel.Controls.Add(this.horizSplitter);
      this.BkgrPanel.Controls.Add(this.DescrPanel);
      this.BkgrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BkgrPanel.Dock")));
      this.BkgrPanel.DockPadding.Bottom = 10;
      this.BkgrPanel.Enabled = ((bool)(resources.GetObject("BkgrPanel.Enabled")));
      this.BkgrPanel.Font = ((System.Drawing.Font)(resources.GetObject("BkgrPanel.Font")));
      this.BkgrPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BkgrPanel.ImeMode")));
      this.BkgrPanel.Location = ((System.Drawing.Point)(resources.GetObject("BkgrPanel.Location")));
      this.BkgrPanel.Name = "BkgrPanel";
      this.BkgrPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BkgrPanel.RightToLeft")));
      this.BkgrPanel.Size = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.Size")));
      this.BkgrPanel.TabIndex = ((int)(resources.GetObject("BkgrPanel.TabIndex")));
      this.BkgrPanel.Text = resources.GetString("BkgrPanel.Text");
      this.BkgrPanel.Visible = ((bool)(resources.GetObject("BkgrPanel.Visible")));
      // 
      // TreeViewPanel
      // 
      this.TreeViewPanel.AccessibleDescription = resources.GetString("TreeViewPanel.AccessibleDescription");
      this.TreeViewPanel.AccessibleName = resources.GetString("TreeViewPanel.AccessibleName");
      this.TreeViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TreeViewPanel.Anchor")));
      this.TreeViewPanel.AutoScroll = ((bool)(resources.GetObject("TreeViewPanel.AutoScroll")));
      this.TreeViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.AutoScrollMargin")));
      this.TreeViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.AutoScrollMinSize")));
      this.TreeViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TreeViewPanel.BackgroundImage")));
      this.TreeViewPanel.Controls.Add(this.trvPatterns);
      this.TreeViewPanel.Controls.Add(this.label1);
      this.TreeViewPanel.Controls.Add(this.cbxPatternsRoots);
      this.TreeViewPanel.Controls.Add(this.label5);
      this.TreeViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TreeViewPanel.Dock")));
      this.TreeViewPanel.Enabled = ((bool)(resources.GetObject("TreeViewPanel.Enabled")));
      this.TreeViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("TreeViewPanel.Font")));
      this.TreeViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TreeViewPanel.ImeMode")));
      this.TreeViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("TreeViewPanel.Location")));
      this.TreeViewPanel.Name = "TreeViewPanel";
      this.TreeViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TreeViewPanel.RightToLeft")));
      this.TreeViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.Size")));
      this.TreeViewPanel.TabIndex = ((int)(resources.GetObject("TreeViewPanel.TabIndex")));
      this.TreeViewPanel.Text = resources.GetString("TreeViewPanel.Text");
      this.TreeViewPanel.Visible = ((bool)(resources.GetObject("TreeViewPanel.Visible")));
      // 
      // trvPatterns
      // 
      this.trvPatterns.AccessibleDescription = resources.GetString("trvPatterns.AccessibleDescription");
      this.trvPatterns.AccessibleName = resources.GetString("trvPatterns.AccessibleName");
      this.trvPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("trvPatterns.Anchor")));
      this.trvPatterns.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("trvPatterns.BackgroundImage")));
      this.trvPatterns.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("trvPatterns.Dock")));
      this.trvPatterns.Enabled = ((bool)(resources.GetObject("trvPatterns.Enabled")));
      this.trvPatterns.Font = ((System.Drawing.Font)(resources.GetObject("trvPatterns.Font")));
      this.trvPatterns.ImageIndex = ((int)(resources.GetObject("trvPatterns.ImageIndex")));
      this.trvPatterns.ImageList = this.imglistNodeImages;
      this.trvPatterns.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("trvPatterns.ImeMode")));
      this.trvPatterns.Indent = ((int)(resources.GetObject("trvPatterns.Indent")));
      this.trvPatterns.ItemHeight = ((int)(resources.GetObject("trvPatterns.ItemHeight")));
      this.trvPatterns.Location = ((System.Drawing.Point)(resources.GetObject("trvPatterns.Location")));
      this.trvPatterns.Name = "trvPatterns";
      this.trvPatterns.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("trvPatterns.RightToLeft")));
      this.trvPatterns.SelectedImageIndex = ((int)(resources.GetObject("trvPatterns.SelectedImageIndex")));
      this.trvPatterns.Size = ((System.Drawing.Size)(resources.GetObject("trvPatterns.Size")));
      this.trvPatterns.TabIndex = ((int)(resources.GetObject("trvPatterns.TabIndex")));
      this.trvPatterns.Text = resources.GetString("trvPatterns.Text");
      this.trvPatterns.Visible = ((bool)(resources.GetObject("trvPatterns.Visible")));
      this.trvPatterns.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnPatternsTreeAfterExpand);
      this.trvPatterns.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OnPatternsTreeAfterCollapse);
      this.trvPatterns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnPatternsTreeAfterSelect);
      // 
      // imglistNodeImages
      // 
      this.imglistNodeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      this.imglistNodeImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("imglstNodeImages.ImageSize")));
      this.imglistNodeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstNodeImages.ImageStream")));
      this.imglistNodeImages.TransparentColor = System.Drawing.Color.Lime;
      // 
      // label1
      // 
      this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
      this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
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
      // cbxPatternsRoots
      // 
      this.cbxPatternsRoots.AccessibleDescription = resources.GetString("cbxPatternsRoots.AccessibleDescription");
      this.cbxPatternsRoots.AccessibleName = resources.GetString("cbxPatternsRoots.AccessibleName");
      this.cbxPatternsRoots.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxPatternsRoots.Anchor")));
      this.cbxPatternsRoots.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxPatternsRoots.BackgroundImage")));
      this.cbxPatternsRoots.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxPatternsRoots.Dock")));
      this.cbxPatternsRoots.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxPatternsRoots.Enabled = ((bool)(resources.GetObject("cbxPatternsRoots.Enabled")));
      this.cbxPatternsRoots.Font = ((System.Drawing.Font)(resources.GetObject("cbxPatternsRoots.Font")));
      this.cbxPatternsRoots.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxPatternsRoots.ImeMode")));
      this.cbxPatternsRoots.IntegralHeight = ((bool)(resources.GetObject("cbxPatternsRoots.IntegralHeight")));
      this.cbxPatternsRoots.ItemHeight = ((int)(resources.GetObject("cbxPatternsRoots.ItemHeight")));
      this.cbxPatternsRoots.Location = ((System.Drawing.Point)(resources.GetObject("cbxPatternsRoots.Location")));
      this.cbxPatternsRoots.MaxDropDownItems = ((int)(resources.GetObject("cbxPatternsRoots.MaxDropDownItems")));
      this.cbxPatternsRoots.MaxLength = ((int)(resources.GetObject("cbxPatternsRoots.MaxLength")));
      this.cbxPatternsRoots.Name = "cbxPatternsRoots";
      this.cbxPatternsRoots.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxPatternsRoots.RightToLeft")));
      this.cbxPatternsRoots.Size = ((System.Drawing.Size)(resources.GetObject("cbxPatternsRoots.Size")));
      this.cbxPatternsRoots.TabIndex = ((int)(resources.GetObject("cbxPatternsRoots.TabIndex")));
      this.cbxPatternsRoots.Text = resources.GetString("cbxPatternsRoots.Text");
      this.cbxPatternsRoots.Visible = ((bool)(resources.GetObject("cbxPatternsRoots.Visible")));
      this.cbxPatternsRoots.SelectedIndexChanged += new System.EventHandler(this.OnSelectedPatternRootChanged);
      // 
      // label5
      // 
      this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
      this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
      this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
      this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
      this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
      this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
      this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
      this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
      this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
      this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
      this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
      this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
      this.label5.Name = "label5";
      this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
      this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
      this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
      this.label5.Text = resources.GetString("label5.Text");
      this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
      this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
      // 
      // splitter2
      // 
      this.splitter2.AccessibleDescription = resources.GetString("splitter2.AccessibleDescription");
      this.splitter2.AccessibleName = resources.GetString("splitter2.AccessibleName");
      this.splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter2.Anchor")));
      this.splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter2.BackgroundImage")));
      this.splitter2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter2.Dock")));
      this.splitter2.Enabled = ((bool)(resources.GetObject("splitter2.Enabled")));
      this.splitter2.Font = ((System.Drawing.Font)(resources.GetObject("splitter2.Font")));
      this.splitter2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter2.ImeMode")));
      this.splitter2.Location = ((System.Drawing.Point)(resources.GetObject("splitter2.Location")));
      this.splitter2.MinExtra = ((int)(resources.GetObject("splitter2.MinExtra")));
      this.splitter2.MinSize = ((int)(resources.GetObject("splitter2.MinSize")));
      this.splitter2.Name = "splitter2";
      this.splitter2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter2.RightToLeft")));
      this.splitter2.Size = ((System.Drawing.Size)(resources.GetObject("splitter2.Size")));
      this.splitter2.TabIndex = ((int)(resources.GetObject("splitter2.TabIndex")));
      this.splitter2.TabStop = false;
      this.splitter2.Visible = ((bool)(resources.GetObject("splitter2.Visible")));
      // 
      // PropPanel
      // 
      this.PropPanel.AccessibleDescription = resources.GetString("PropPanel.AccessibleDescription");
      this.PropPanel.AccessibleName = resources.GetString("PropPanel.AccessibleName");
      this.PropPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PropPanel.Anchor")));
      this.PropPanel.AutoScroll = ((bool)(resources.GetObject("PropPanel.AutoScroll")));
      this.PropPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PropPanel.AutoScrollMargin")));
      this.PropPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PropPanel.AutoScrollMinSize")));
      this.PropPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PropPanel.BackgroundImage")));
      this.PropPanel.Controls.Add(this.pnlPatternProperties);
      this.PropPanel.Controls.Add(this.label4);
      this.PropPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PropPanel.Dock")));
      this.PropPanel.Enabled = ((bool)(resources.GetObject("PropPanel.Enabled")));
      this.PropPanel.Font = ((System.Drawing.Font)(resources.GetObject("PropPanel.Font")));
      this.PropPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PropPanel.ImeMode")));
      this.PropPanel.Location = ((System.Drawing.Point)(resources.GetObject("PropPanel.Location")));
      this.PropPanel.Name = "PropPanel";
      this.PropPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PropPanel.RightToLeft")));
      this.PropPanel.Size = ((System.Drawing.Size)(resources.GetObject("PropPanel.Size")));
      this.PropPanel.TabIndex = ((int)(resources.GetObject("PropPanel.TabIndex")));
      this.PropPanel.Text = resources.GetString("PropPanel.Text");
      this.PropPanel.Visible = ((bool)(resources.GetObject("PropPanel.Visible")));
      // 
      // pnlPatternProperties
      // 
      this.pnlPatternProperties.AccessibleDescription = resources.GetString("pnlPatternProperties.AccessibleDescription");
      this.pnlPatternProperties.AccessibleName = resources.GetString("pnlPatternProperties.AccessibleName");
      this.pnlPatternProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlPatternProperties.Anchor")));
      this.pnlPatternProperties.AutoScroll = ((bool)(resources.GetObject("pnlPatternProperties.AutoScroll")));
      this.pnlPatternProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMargin")));
      this.pnlPatternProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMinSize")));
      this.pnlPatternProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPatternProperties.BackgroundImage")));
      this.pnlPatternProperties.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pnlPatternProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlPatternProperties.Dock")));
      this.pnlPatternProperties.Enabled = ((bool)(resources.GetObject("pnlPatternProperties.Enabled")));
      this.pnlPatternProperties.Font = ((System.Drawing.Font)(resources.GetObject("pnlPatternProperties.Font")));
      this.pnlPatternProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlPatternProperties.ImeMode")));
      this.pnlPatternProperties.Location = ((System.Drawing.Point)(resources.GetObject("pnlPatternProperties.Location")));
      this.pnlPatternProperties.Name = "pnlPatternProperties";
      this.pnlPatternProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlPatternProperties.RightToLeft")));
      this.pnlPatternProperties.Size = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.Size")));
      this.pnlPatternProperties.TabIndex = ((int)(resources.GetObject("pnlPatternProperties.TabIndex")));
      this.pnlPatternProperties.Text = resources.GetString("pnlPatternProperties.Text");
      this.pnlPatternProperties.Visible = ((bool)(resources.GetObject("pnlPatternProperties.Visible")));
      // 
      // label4
      // 
      this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
      this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
      this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
      this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
      this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
      this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
      this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
      this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
      this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
      this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
      this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
      this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
      this.label4.Name = "label4";
      this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
      this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
      this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
      this.label4.Text = resources.GetString("label4.Text");
      this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
      this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
      // 
      // horizSplitter
      // 
      this.horizSplitter.AccessibleDescription = resources.GetString("horizSplitter.AccessibleDescription");
      this.horizSplitter.AccessibleName = resources.GetString("horizSplitter.AccessibleName");
      this.horizSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("horizSplitter.Anchor")));
      this.horizSplitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("horizSplitter.BackgroundImage")));
      this.horizSplitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("horizSplitter.Dock")));
      this.horizSplitter.Enabled = ((bool)(resources.GetObject("horizSplitter.Enabled")));
      this.horizSplitter.Font = ((System.Drawing.Font)(resources.GetObject("horizSplitter.Font")));
      this.horizSplitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("horizSplitter.ImeMode")));
      this.horizSplitter.Location = ((System.Drawing.Point)(resources.GetObject("horizSplitter.Location")));
      this.horizSplitter.MinExtra = ((int)(resources.GetObject("horizSplitter.MinExtra")));
      this.horizSplitter.MinSize = ((int)(resources.GetObject("horizSplitter.MinSize")));
      this.horizSplitter.Name = "horizSplitter";
      this.horizSplitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("horizSplitter.RightToLeft")));
      this.horizSplitter.Size = ((System.Drawing.Size)(resources.GetObject("horizSplitter.Size")));
      this.horizSplitter.TabIndex = ((int)(resources.GetObject("horizSplitter.TabIndex")));
      this.horizSplitter.TabStop = false;
      this.horizSplitter.Visible = ((bool)(resources.GetObject("horizSplitter.Visible")));
      // 
      // panel2
      // 
      this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
      this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
      this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
      this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
      this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
      this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
      this.panel2.Controls.Add(this.TreeViewPanel);
      this.panel2.Controls.Add(this.splitter2);
      this.panel2.Controls.Add(this.PropPanel);
      this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
      this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
      this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
      this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
      this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
      this.panel2.Name = "panel2";
      this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
      this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
      this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
      this.panel2.Text = resources.GetString("panel2.Text");
      this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
      // 
      // DescrPanel
      // 
      this.DescrPanel.AccessibleDescription = resources.GetString("DescrPanel.AccessibleDescription");
      this.DescrPanel.AccessibleName = resources.GetString("DescrPanel.AccessibleName");
      this.DescrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DescrPanel.Anchor")));
      this.DescrPanel.AutoScroll = ((bool)(resources.GetObject("DescrPanel.AutoScroll")));
      this.DescrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("DescrPanel.AutoScrollMargin")));
      this.DescrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("DescrPanel.AutoScrollMinSize")));
      this.DescrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DescrPanel.BackgroundImage")));
      this.DescrPanel.Controls.Add(this.tabctrlInfo);
      this.DescrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DescrPanel.Dock")));
      this.DescrPanel.Enabled = ((bool)(resources.GetObject("DescrPanel.Enabled")));
      this.DescrPanel.Font = ((System.Drawing.Font)(resources.GetObject("DescrPanel.Font")));
      this.DescrPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DescrPanel.ImeMode")));
      this.DescrPanel.Location = ((System.Drawing.Point)(resources.GetObject("DescrPanel.Location")));
      this.DescrPanel.Name = "DescrPanel";
      this.DescrPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DescrPanel.RightToLeft")));
      this.DescrPanel.Size = ((System.Drawing.Size)(resources.GetObject("DescrPanel.Size")));
      this.DescrPanel.TabIndex = ((int)(resources.GetObject("DescrPanel.TabIndex")));
      this.DescrPanel.Text = resources.GetString("DescrPanel.Text");
      this.DescrPanel.Visible = ((bool)(resources.GetObject("DescrPanel.Visible")));
      // 
      // tabctrlInfo
      // 
      this.tabctrlInfo.AccessibleDescription = resources.GetString("tabctrlInfo.AccessibleDescription");
      this.tabctrlInfo.AccessibleName = resources.GetString("tabctrlInfo.AccessibleName");
      this.tabctrlInfo.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabctrlInfo.Alignment")));
      this.tabctrlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabctrlInfo.Anchor")));
      this.tabctrlInfo.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabctrlInfo.Appearance")));
      this.tabctrlInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabctrlInfo.BackgroundImage")));
      this.tabctrlInfo.Controls.Add(this.tabpageDescription);
      this.tabctrlInfo.Controls.Add(this.tabpageErrors);
      this.tabctrlInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabctrlInfo.Dock")));
      this.tabctrlInfo.Enabled = ((bool)(resources.GetObject("tabctrlInfo.Enabled")));
      this.tabctrlInfo.Font = ((System.Drawing.Font)(resources.GetObject("tabctrlInfo.Font")));
      this.tabctrlInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabctrlInfo.ImeMode")));
      this.tabctrlInfo.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabctrlInfo.ItemSize")));
      this.tabctrlInfo.Location = ((System.Drawing.Point)(resources.GetObject("tabctrlInfo.Location")));
      this.tabctrlInfo.Name = "tabctrlInfo";
      this.tabctrlInfo.Padding = ((System.Drawing.Point)(resources.GetObject("tabctrlInfo.Padding")));
      this.tabctrlInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabctrlInfo.RightToLeft")));
      this.tabctrlInfo.SelectedIndex = 0;
      this.tabctrlInfo.ShowToolTips = ((bool)(resources.GetObject("tabctrlInfo.ShowToolTips")));
      this.tabctrlInfo.Size = ((System.Drawing.Size)(resources.GetObject("tabctrlInfo.Size")));
      this.tabctrlInfo.TabIndex = ((int)(resources.GetObject("tabctrlInfo.TabIndex")));
      this.tabctrlInfo.Text = resources.GetString("tabctrlInfo.Text");
      this.tabctrlInfo.Visible = ((bool)(resources.GetObject("tabctrlInfo.Visible")));
      // 
      // tabpageDescription
      // 
      this.tabpageDescription.AccessibleDescription = resources.GetString("tabpageDescription.AccessibleDescription");
      this.tabpageDescription.AccessibleName = resources.GetString("tabpageDescription.AccessibleName");
      this.tabpageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabpageDescription.Anchor")));
      this.tabpageDescription.AutoScroll = ((bool)(resources.GetObject("tabpageDescription.AutoScroll")));
      this.tabpageDescription.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.AutoScrollMargin")));
      this.tabpageDescription.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.AutoScrollMinSize")));
      this.tabpageDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabpageDescription.BackgroundImage")));
      this.tabpageDescription.Controls.Add(this.rtbxDescription);
      this.tabpageDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabpageDescription.Dock")));
      this.tabpageDescription.Enabled = ((bool)(resources.GetObject("tabpageDescription.Enabled")));
      this.tabpageDescription.Font = ((System.Drawing.Font)(resources.GetObject("tabpageDescription.Font")));
      this.tabpageDescription.ImageIndex = ((int)(resources.GetObject("tabpageDescription.ImageIndex")));
      this.tabpageDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabpageDescription.ImeMode")));
      this.tabpageDescription.Location = ((System.Drawing.Point)(resources.GetObject("tabpageDescription.Location")));
      this.tabpageDescription.Name = "tabpageDescription";
      this.tabpageDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabpageDescription.RightToLeft")));
      this.tabpageDescription.Size = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.Size")));
      this.tabpageDescription.TabIndex = ((int)(resources.GetObject("tabpageDescription.TabIndex")));
      this.tabpageDescription.Text = resources.GetString("tabpageDescription.Text");
      this.tabpageDescription.ToolTipText = resources.GetString("tabpageDescription.ToolTipText");
      this.tabpageDescription.Visible = ((bool)(resources.GetObject("tabpageDescription.Visible")));
      // 
      // rtbxDescription
      // 
      this.rtbxDescription.AccessibleDescription = resources.GetString("rtbxDescription.AccessibleDescription");
      this.rtbxDescription.AccessibleName = resources.GetString("rtbxDescription.AccessibleName");
      this.rtbxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rtbxDescription.Anchor")));
      this.rtbxDescription.AutoSize = ((bool)(resources.GetObject("rtbxDescription.AutoSize")));
      this.rtbxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rtbxDescription.BackgroundImage")));
      this.rtbxDescription.BulletIndent = ((int)(resources.GetObject("rtbxDescription.BulletIndent")));
      this.rtbxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rtbxDescription.Dock")));
      this.rtbxDescription.Enabled = ((bool)(resources.GetObject("rtbxDescription.Enabled")));
      this.rtbxDescription.Font = ((System.Drawing.Font)(resources.GetObject("rtbxDescription.Font")));
      this.rtbxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rtbxDescription.ImeMode")));
      this.rtbxDescription.Location = ((System.Drawing.Point)(resources.GetObject("rtbxDescription.Location")));
      this.rtbxDescription.MaxLength = ((int)(resources.GetObject("rtbxDescription.MaxLength")));
      this.rtbxDescription.Multiline = ((bool)(resources.GetObject("rtbxDescription.Multiline")));
      this.rtbxDescription.Name = "rtbxDescription";
      this.rtbxDescription.ReadOnly = true;
      this.rtbxDescription.RightMargin = ((int)(resources.GetObject("rtbxDescription.RightMargin")));
      this.rtbxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rtbxDescription.RightToLeft")));
      this.rtbxDescription.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("rtbxDescription.ScrollBars")));
      this.rtbxDescription.Size = ((System.Drawing.Size)(resources.GetObject("rtbxDescription.Size")));
      this.rtbxDescription.TabIndex = ((int)(resources.GetObject("rtbxDescription.TabIndex")));
      this.rtbxDescription.Text = resources.GetString("rtbxDescription.Text");
      this.rtbxDescription.Visible = ((bool)(resources.GetObject("rtbxDescription.Visible")));
      this.rtbxDescription.WordWrap = ((bool)(resources.GetObject("rtbxDescription.WordWrap")));
      this.rtbxDescription.ZoomFactor = ((float)(resources.GetObject("rtbxDescription.ZoomFactor")));
      // 
      // tabpageErrors
      // 
      this.tabpageErrors.AccessibleDescription = resources.GetString("tabpageErrors.AccessibleDescription");
      this.tabpageErrors.AccessibleName = resources.GetString("tabpageErrors.AccessibleName");
      this.tabpageErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabpageErrors.Anchor")));
      this.tabpageErrors.AutoScroll = ((bool)(resources.GetObject("tabpageErrors.AutoScroll")));
      this.tabpageErrors.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.AutoScrollMargin")));
      this.tabpageErrors.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.AutoScrollMinSize")));
      this.tabpageErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabpageErrors.BackgroundImage")));
      this.tabpageErrors.Controls.Add(this.rtbxErrors);
      this.tabpageErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabpageErrors.Dock")));
      this.tabpageErrors.Enabled = ((bool)(resources.GetObject("tabpageErrors.Enabled")));
      this.tabpageErrors.Font = ((System.Drawing.Font)(resources.GetObject("tabpageErrors.Font")));
      this.tabpageErrors.ImageIndex = ((int)(resources.GetObject("tabpageErrors.ImageIndex")));
      this.tabpageErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabpageErrors.ImeMode")));
      this.tabpageErrors.Location = ((System.Drawing.Point)(resources.GetObject("tabpageErrors.Location")));
      this.tabpageErrors.Name = "tabpageErrors";
      this.tabpageErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabpageErrors.RightToLeft")));
      this.tabpageErrors.Size = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.Size")));
      this.tabpageErrors.TabIndex = ((int)(resources.GetObject("tabpageErrors.TabIndex")));
      this.tabpageErrors.Text = resources.GetString("tabpageErrors.Text");
      this.tabpageErrors.ToolTipText = resources.GetString("tabpageErrors.ToolTipText");
      this.tabpageErrors.Visible = ((bool)(resources.GetObject("tabpageErrors.Visible")));
      // 
      // rtbxErrors
      // 
      this.rtbxErrors.AccessibleDescription = resources.GetString("rtbxErrors.AccessibleDescription");
      this.rtbxErrors.AccessibleName = resources.GetString("rtbxErrors.AccessibleName");
      this.rtbxErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rtbxErrors.Anchor")));
      this.rtbxErrors.AutoSize = ((bool)(resources.GetObject("rtbxErrors.AutoSize")));
      this.rtbxErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rtbxErrors.BackgroundImage")));
      this.rtbxErrors.BulletIndent = ((int)(resources.GetObject("rtbxErrors.BulletIndent")));
      this.rtbxErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rtbxErrors.Dock")));
      this.rtbxErrors.Enabled = ((bool)(resources.GetObject("rtbxErrors.Enabled")));
      this.rtbxErrors.Font = ((System.Drawing.Font)(resources.GetObject("rtbxErrors.Font")));
      this.rtbxErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rtbxErrors.ImeMode")));
      this.rtbxErrors.Location = ((System.Drawing.Point)(resources.GetObject("rtbxErrors.Location")));
      this.rtbxErrors.MaxLength = ((int)(resources.GetObject("rtbxErrors.MaxLength")));
      this.rtbxErrors.Multiline = ((bool)(resources.GetObject("rtbxErrors.Multiline")));
      this.rtbxErrors.Name = "rtbxErrors";
      this.rtbxErrors.ReadOnly = true;
      this.rtbxErrors.RightMargin = ((int)(resources.GetObject("rtbxErrors.RightMargin")));
      this.rtbxErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rtbxErrors.RightToLeft")));
      this.rtbxErrors.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("rtbxErrors.ScrollBars")));
      this.rtbxErrors.Size = ((System.Drawing.Size)(resources.GetObject("rtbxErrors.Size")));
      this.rtbxErrors.TabIndex = ((int)(resources.GetObject("rtbxErrors.TabIndex")));
      this.rtbxErrors.Text = resources.GetString("rtbxErrors.Text");
      this.rtbxErrors.Visible = ((bool)(resources.GetObject("rtbxErrors.Visible")));
      this.rtbxErrors.WordWrap = ((bool)(resources.GetObject("rtbxErrors.WordWrap")));
      this.rtbxErrors.ZoomFactor = ((float)(resources.GetObject("rtbxErrors.ZoomFactor")));
      // 
      // PatternWizard
      // 
      this.AcceptButton = this.btnOk;
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.CancelButton = this.btnCancel;
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.BkgrPanel);
      this.Controls.Add(this.panel1);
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
      this.Name = "PatternWizard";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Closing += new System.ComponentModel.CancelEventHandler(this.PatternWizard_CloseRequested);
      this.panel1.ResumeLayout(false);
      this.BkgrPanel.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.TreeViewPanel.ResumeLayout(false);
      this.PropPanel.ResumeLayout(false);
      this.DescrPanel.ResumeLayout(false);
      this.tabctrlInfo.ResumeLayout(false);
      this.tabpageDescription.ResumeLayout(false);
      this.tabpageErrors.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Setting the category rebuilds the whole tree, so any current selection and property panel
    /// are discarded.
    /// </summary>
    public PatternCategory PatternCategory {
      get {
        return category;
      }
      set {
        category = value;
        // The tree is rebuilt even when the new value equals the old one.
        createView();
      }
    }

    /// <summary>
    /// After Nodes.Clear there is no selected node. The description, property panel and OK button
    /// therefore end up empty or disabled until the user picks a pattern.
    /// </summary>
    void createView() {
      // Builds the new view from the current combo item and category before the old nodes are
      // cleared.
      removePatternView();
      // Repainting is suspended while the whole tree is refilled.
      trvPatterns.BeginUpdate();
      trvPatterns.Nodes.Clear();
      // Without a resolved entity pwView is null, so the tree stays empty and only the refresh
      // steps below run.
      if( pwView != null ) {
        IShortcutTreeNode root = pwView.Root;
        createChildNodes( null, root );
      }
      // Only the top-level nodes are expanded, so deeper folders start collapsed.
      expandAllRootNodes();
      trvPatterns.EndUpdate();
      // Same order as the selection handler. With no selected node the description and property
      // panel are cleared and OK ends up disabled.
      buildDescriptionView();
      createPatternUI();
      updateOkButton();
    }

    /// <summary>
    /// Recursive depth-first copy that keeps the registry's child order. Every node is an
    /// ItemTreeNode, which the expand and collapse handlers rely on.
    /// </summary>
    void createChildNodes( TreeNode parent, IShortcutTreeNode category ) {
      // x holds the child count and i the index. The recursion goes as deep as the view's tree.
      for( int x = (category).Count, i = 0; i < x; i++ ) {
        IShortcutTreeNode current = category[ i ];
        TreeNode node = new ItemTreeNode( current.Shortcut );
        if( parent != null ) {
          parent.Nodes.Add( node );
        } else {
          trvPatterns.Nodes.Add( node );
        }
        // The node is attached before its children are added, so each subtree is filled in place
        // under its parent.
        createChildNodes( node, current );
      }
    }

    void extractDescriptionForShape( IActionContext context ) {
      lastModelElement = null;
      if( context != null ) {
        // Only diagram, diagram element and model element areas set an element. Any other area
        // leaves lastModelElement null.
        bool isDesignTimeContext =
          ActionUseArea.Diagram       .Equals( context.UseArea ) ||
          ActionUseArea.DiagramElement.Equals( context.UseArea ) ||
          ActionUseArea.ModelElement  .Equals( context.UseArea );
        if( isDesignTimeContext ) {
          if( context.Subject != null ) {
            lastModelElement = context.Subject;
          } else {
            lastModelElement = context.Diagram;
          }
          // Bounds are kept only when a Rectangle is supplied. Otherwise they stay Empty, which
          // assignUpdateProperties treats as "not given".
          object _bounds = context.GetParameter( "$bounds" );
          if( _bounds is Rectangle ) {
            BoundsForCreation = (Rectangle)_bounds;
          }
          // Link ends are read only when there is a subject, not for a bare diagram.
          if( context.Subject != null ) {
            object _source = context.GetParameter( "Source" );
            object _target = context.GetParameter( "Destination" );
            if( _source is Reference ) {
              this.source = ((Reference)_source).getEntity();
            }
            if( _target is Reference ) {
              this.destination = ((Reference)_target).getEntity();
            }
          }
        }
      }
      // The project is searched upward from the element, through the referenced entity when the
      // element is a reference.
      Entity project = null;
      if( lastModelElement is Reference ) {
        project = ModelSearchHelper.FindParentByMetaclass( ((Reference)lastModelElement).getEntity(), "Project", true );
      } else {
        project = ModelSearchHelper.FindParentByMetaclass( (Entity)lastModelElement, "Project", true );
      }
      // Without a project the language stays empty.
      if( project != null ) {
        language = project.getPropertyValue( "$language" );
      }
    }

    void createError( string source, Element detail ) {
      if( detail != null ) {
        if( detail is ReferenceCollection ) {
          return;
        } else if( detail is Entity ) {
          return;
        }
      }
    }

    /// <summary>
    /// Unwraps a reference to its entity. Any other element type, and null, gives null.
    /// </summary>
    Entity getEntity( Element element ) {
      if( element is Entity ) {
        return (Entity)element;
      }
      if( element is Reference ) {
        return ((Reference)element).getEntity();
      }
      return null;
    }

    /// <summary>
    /// A temporary unfiltered view is used only to list the top-level root names, and it is
    /// released right after. The "all trees" entry is always appended last and selected as the
    /// default.
    /// </summary>
    void buildPatternsView() {
      IShortcutFilter props = new ViewCriteria();
      PatternView view = PatternRegistry.GetShortcutRepository().CreateView( props );
      cbxPatternsRoots.BeginUpdate();
      cbxPatternsRoots.Items.Clear();
      if( view != null ) {
        IShortcutTreeNode root = view.Root;
        // The top-level node names become the combo items, in the view's order.
        for( int i = 0; i < root.Count; i++ ) {
          cbxPatternsRoots.Items.Add( root[ i ].Shortcut.Name );
        }
      }
      cbxPatternsRoots.Items.Add( allTrees );
      // Setting SelectedIndex raises SelectedIndexChanged, so createView runs from here.
      cbxPatternsRoots.SelectedIndex = cbxPatternsRoots.Items.Count - 1;
      cbxPatternsRoots.EndUpdate();
      PatternRegistry.GetShortcutRepository().RemoveView( view );
    }

    /// <summary>
    /// Besides releasing the previous view, this recomputes owner, the owning diagram and the
    /// filter, then registers a new view in pwView.
    /// </summary>
    void removePatternView() {
      // On either early return owner and ownerClassDiagram keep the values from an earlier call.
      if( pwView != null ) {
        PatternRegistry.GetShortcutRepository().RemoveView( pwView );
      }
      pwView = null;
      if( lastModelElement == null ) {
        return;
      }
      Entity entity = getEntity( lastModelElement );
      if( entity == null ) {
        return;
      }
      owner = entity;
      Entity parent = entity.getParent();
      ownerClassDiagram     = PatternHelper.FindDiagramForElement( lastModelElement, true );
      string diagramType    = null;
      string parentKind     = null;
      if( ownerClassDiagram != null ) {
        diagramType = ownerClassDiagram.getUniqueName().getMetaclass();
        // If the element is not the diagram itself, the element's metaclass is the shape type. If
        // it is a class or package diagram, the diagram's parent becomes both owner and shape
        // type. Any other diagram falls back to the diagram type below.
        if( entity.getUniqueName().getID() != ownerClassDiagram.getUniqueName().getID() ) {
          parentKind = entity.getUniqueName().getMetaclass();
        } else if( "Class Diagram"  .Equals( diagramType ) ||
                    "Package Diagram".Equals( diagramType )
        ) {
          parentKind  = parent.getUniqueName().getMetaclass();
          owner         = parent;
        }
      }
      // The valid and visible criteria are always added. Every other criterion is added only when
      // its value is known.
      ViewCriteriaBuilder props = new ViewCriteriaBuilder();
      props.GetPatternCriteria().Add( "valid"      , true );
      props.GetPatternCriteria().Add( "visible"    , true );
      // SelectedItem is null when nothing is selected, and then no subroot filter is added, as for
      // the all-trees entry.
      string subRoot = cbxPatternsRoots.SelectedItem as string;
      if( subRoot != null && !subRoot.Equals( allTrees ) ) {
        props.GetPatternCriteria().Add( "subroot"    , subRoot );
      }
      if( diagramType != null ) {
        props.GetLocationCriteria().Add( "diagram"    , diagramType );
      }
      if( parentKind  != null ) {
        props.GetLocationCriteria().Add( "shapetype"  , parentKind  );
      } else if( diagramType != null ) {
        props.GetLocationCriteria().Add( "shapetype"  , diagramType );
      }
      if( language.Length > 0 ) {
        props.GetLocationCriteria().Add( "language"   , language );
      }
      // Owners that are library elements limit the view to patterns with the design goal.
      if( LibraryUtils.IsLibraryElement( owner ) ) {
        props.GetLocationCriteria().Add( "goal", PatternGoal.Design );
      }

      // A category of 0 means no category filter.
      if( this.category != 0 ) {
        props.GetLocationCriteria().Add( "category", this.category );
        // For links the filter gets a pair, for example {"Class", "Interface"}: the owner's shape
        // type first, then the destination's metaclass.
        if( PatternCategory.Link.Equals( this.category ) && parentKind != null && destination != null ) {
          props.GetLocationCriteria().Add( "destinationshapetype", 
            new string[] {parentKind, destination.getUniqueName().getMetaclass()});
        }
      }
      // This new registration is what the next call or Dispose will release.
      pwView = PatternRegistry.GetShortcutRepository().CreateView( props );
    }

    /// <summary>
    /// IsOkButtonDisable is reset here so a new selection clears the lock set by a failed Apply.
    /// </summary>
    void createPatternUI() {
      // The previous pattern's control is detached before the new selection's control is added.
      pnlPatternProperties.Controls.Clear();
      Pattern pattern = getSelectedPattern();
      IsOkButtonDisable = false;
      if( pattern != null ) {
        // Prepare runs before "$ui" is read, and its errors are collected by buildErrorsView
        // below.
        pattern.Prepare();
        // Only a Control found under "$ui" is shown. Any other value leaves the panel empty.
        object ui = pattern.GetProperties()[ "$ui" ];
        if( ui != null && ui is Control ) {
          ((Control)ui).Dock = DockStyle.Fill;
          pnlPatternProperties.Controls.Add( (Control)ui );

          if( ui is PropertyGrid ) {
            PropertyGrid grid = ui as PropertyGrid;
            // A pattern that is not allowed still shows its properties, but greyed and read-only.
            if( !PatternResources.IsPatternAllowed( lastUPID ) ) {
              grid.Enabled          = false;
              grid.ViewForeColor    = SystemColors.GrayText;
            }
          }
        }
        // Runs only when a pattern is selected. With none, lastHasErrors is not reset, but
        // updateOkButton disables OK anyway.
        buildErrorsView( pattern );
      }
    }

    void buildDescriptionView() {
      // Cleared first, so a folder node or an empty selection leaves the box blank.
      rtbxDescription.Text = "";
      IRegistryItem registryItem = getSelectedPatternRegistryItem();
      if( registryItem != null ) {
        rtbxDescription.Clear();
        // Descriptions that start as RTF are loaded as RTF. Anything else is treated as HTML and
        // shown as plain text.
        if( registryItem.Description.StartsWith( @"{\rtf1\" ) ) {
          rtbxDescription.Rtf = registryItem.Description;
        } else {
          this.rtbxDescription.Text = HtmlUtil.convertHtmlText( registryItem.Description );
        }
      }
      // Shows the description tab first. createPatternUI, called after this, may switch to the
      // errors tab, so the two calls must stay in this order.
      tabctrlInfo.SelectedTab = tabpageDescription;
    }

    IRegistryItem getSelectedPatternRegistryItem() {
      IRegistryItem registryItem = null;
      TreeNode current = trvPatterns.SelectedNode;
      if( current != null ) {
        // Only nodes tagged as pattern items yield a registry item, so selecting a folder node
        // gives null.
        IShortcutItem patternNode = current.Tag as IShortcutItem;
        if( patternNode != null &&
            PatternShortcutType.Pattern == patternNode.Type &&
            patternNode.RegistryItem != null
        ) {
          registryItem = patternNode.RegistryItem;
        }
      }
      return registryItem;
    }

    Pattern getSelectedPattern() {
      Pattern pattern = null;
      IRegistryItem registryItem = getSelectedPatternRegistryItem();
      if( registryItem != null ) {
        // The pattern instance is cached by UPID. Reselecting the same pattern keeps its edited
        // properties, and the context properties are assigned only on the first fetch.
        if( registryItem.UPID.Equals( lastUPID ) ) {
          pattern = pwLastPattern;
        } else {
          // If GetPattern returns null, that null is cached under the UPID and
          // assignUpdateProperties does nothing.
          pattern                      = PatternManagerAccess.Manager.GetPattern( registryItem.UPID );
          lastUPID                     = registryItem.UPID;
          pwLastPattern                = pattern;
          assignUpdateProperties( pwLastPattern, registryItem );
        }
      }
      return pattern;
    }
    /// <summary>
    /// Nothing is assigned when there is no owner. The link ends are stored as ids, and
    /// "$in_linkclient" / "$in_linksupplier" are later read by updateOkButton.
    /// </summary>
    void assignUpdateProperties( Pattern pattern, IRegistryItem registryItem ) {
      // Values are written into the pattern's property table by key, so a later assignment to the
      // same key replaces the earlier one.
      if( pattern != null &&
          owner   != null
        ) {
        pattern.GetProperties()[ "$container" ]         = owner.getUniqueName().getID();
        // "$class_diagram" is set only for class diagrams, not for package diagrams.
        if( ownerClassDiagram != null && 
            "Class Diagram".Equals( ownerClassDiagram.getUniqueName().getMetaclass() )
        ) {
          pattern.GetProperties()[ "$class_diagram" ]   = ownerClassDiagram.getUniqueName().getID();
        }
        if( source != null ) {
          pattern.GetProperties()[ "$in_linkclient" ]   =
            getEntity( source ).getUniqueName().getID();
        }
        if( destination != null ) {
          pattern.GetProperties()[ "$in_linksupplier" ] =
            getEntity( destination ).getUniqueName().getID();
        }
        if( ! BoundsForCreation.Equals( Rectangle.Empty ) ) {
          pattern.GetProperties()[ "$invocation_rectangle" ] = BoundsForCreation;
        }
      }
    }

    /// <summary>
    /// Each entry is written as a bold underlined stage heading, then a blank line, then message
    /// and source lines. Each line has its label in f2 and a tab plus the value in f3. A stage not
    /// listed gets no heading.
    /// </summary>
    void buildErrorsView( Pattern pattern ) {
      lastHasErrors = false;
      rtbxErrors.Clear();
      // Only IPatternError and PatternError entries are shown. Other entries are skipped.
      ArrayList errors = pattern.GetProperties()[ "$out_errors" ] as ArrayList;
      if( errors != null ) {
        for( int i = 0; i < errors.Count; i++ ) {
          IPatternError error = null;
          if( errors[ i ] is IPatternError ) {
            error = errors[ i ] as IPatternError;
          } else if( errors[ i ] is PatternError ) {
            // Wrapped in PatternErrorAdapter so that both kinds are rendered through
            // IPatternError.
            error = new PatternErrorAdapter( errors[ i ] as PatternError );
          } else {
            continue;
          }
          if( f1 == null ) {
            f1 = new Font( rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Bold | FontStyle.Underline );
            f2 = new Font( rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Regular );
            f3 = new Font( rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Regular );
          }

          // Text is appended by setting SelectionFont and then SelectedText, which inserts at the
          // caret and moves it past the new text.
          rtbxErrors.SelectionFont = f1;
          if( error.Stage == PatternErrorStage.Load ) {
            rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_stage_load") + " \n";
          } else if( error.Stage == PatternErrorStage.Prepare ) {
            rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_stage_prepare") + " \n";
          } else if( error.Stage == PatternErrorStage.Check ) {
            rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_stage_check") + " \n";
          } else if( error.Stage == PatternErrorStage.Execute ) {
            rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_stage_execute") + " \n";
          }
          rtbxErrors.SelectedText = "\n";
          rtbxErrors.SelectionFont = f2;
          rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_message");
          rtbxErrors.SelectionFont = f3;
          rtbxErrors.SelectedText = "\t" + error.Message + "\n";
          rtbxErrors.SelectionFont = f2;
          rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_source");
          rtbxErrors.SelectionFont = f3;
          rtbxErrors.SelectedText = "\t" + error.Source + "\n";
          // The detail line is written only for a non-empty detail.
          if( error.Detail != null && error.Detail.Length > 0 ) {
            rtbxErrors.SelectionFont = f2;
            rtbxErrors.SelectedText = PatternResources.GetString("$error_pattern_details");
            rtbxErrors.SelectionFont = f3;
            rtbxErrors.SelectedText = "\t" + error.Detail + "\n";
          }
        }
        // The list is emptied after display. Because the pattern is cached, the same errors would
        // otherwise be shown again on the next call.
        errors.Clear();
      }
      // lastHasErrors follows whether anything was written, and updateOkButton reads it. Each
      // shown entry writes at least one line break, so any accepted entry counts.
      if( rtbxErrors.Text.Length > 0 ) {
        tabctrlInfo.SelectedTab = tabpageErrors;
        lastHasErrors = true;
      }
    }

    void expandAllRootNodes() {
      // i holds the node count and x the index.
      for( int i = trvPatterns.Nodes.Count, x = 0; x < i; x++ ) {
        trvPatterns.Nodes[ x ].Expand();
      }
    }

    /// <summary>
    /// Must run after createPatternUI so lastHasErrors reflects the current pattern.
    /// </summary>
    void updateOkButton() {
      // After createPatternUI this returns the cached instance for the same UPID, so no new
      // pattern is fetched.
      Pattern pattern = getSelectedPattern();
      if( pattern != null && lastHasErrors == false) {
        // OK starts from whether the pattern is allowed and is only narrowed further for links.
        btnOk.Enabled = PatternResources.IsPatternAllowed( lastUPID );
        if( btnOk.Enabled ) {
          IRegistryItem registryItem = getSelectedPatternRegistryItem();
          // For a link (owner and destination present), OK needs the owner to accept at least one
          // created shape type. The type list is comma-separated and trimmed, for example
          // "Association, Dependency". It is checked against a template carrying the link's end
          // ids.
          if( owner != null && destination != null ) {
            Entity entity = owner.getModel().createEntityTemplate();
            // These keys are filled by assignUpdateProperties from the source and destination
            // entities.
            entity.setPropertyValue( "Source"     , pattern.GetProperties()[ "$in_linkclient"   ].ToString() );
            entity.setPropertyValue( "Destination", pattern.GetProperties()[ "$in_linksupplier" ].ToString() );

            bool create = false;
            string[] createdTypes = registryItem.CreatedShapeType.Split(',');
            for (int i = 0; i < createdTypes.Length; i++) {
              string metaclass = createdTypes[ i ].Trim();
              // The OR keeps checking every type, and one creatable type is enough. For example,
              // false for Association and true for Dependency gives true.
              create |= owner.canCreateChildEntity(metaclass, entity);
            }
            btnOk.Enabled = create;
          }
        }
      } else {
        // Any selection without a pattern, or with errors shown, disables OK.
        btnOk.Enabled = false;
      }
    }
    /// <summary>
    /// Same refresh chain as createView, but the tree is not rebuilt, so the selection stays.
    /// </summary>
    void OnPatternsTreeAfterSelect( object sender, TreeViewEventArgs e ) {
      buildDescriptionView();
      createPatternUI();
      updateOkButton();
    }

    /// <summary>
    /// A new root rebuilds both the filtered view and the tree, which drops the selection.
    /// </summary>
    void OnSelectedPatternRootChanged( object sender, EventArgs e ) {
      createView();
    }

    /// <summary>
    /// Runs for every close request, including the one raised by the OK button's DialogResult.
    /// </summary>
    void PatternWizard_CloseRequested( object sender, CancelEventArgs e ) {
      // Cancel and the window close button skip applying and close normally.
      if( DialogResult != DialogResult.OK ) {
        return;
      }
      Pattern pattern     = getSelectedPattern();
      bool succeeded      = false;
      // Without a pattern or an element, or when CanApply is false, succeeded stays false and the
      // dialog does not close.
      if( pattern               != null       &&
          lastModelElement    != null       &&
          pattern.CanApply()
      ) {
        // Once Apply has been attempted, OK stays disabled until another pattern UI is built.
        IsOkButtonDisable = true;
        succeeded = pattern.Apply();
      }
      if( succeeded     == false &&
          pattern       != null
      ) {
        // Shows the errors left by CanApply or Apply. buildErrorsView switches to the errors tab
        // when it writes any.
        buildErrorsView( pattern );
      }
      // Runs after buildErrorsView, so the button stays off here whatever state it had.
      if( IsOkButtonDisable == true ) {
        btnOk.Enabled = false;
      }
      // Cancelling the close on failure keeps the dialog open with the errors tab showing.
      e.Cancel = ( succeeded == false );
    }

    void OnPatternsTreeAfterExpand( object sender, TreeViewEventArgs e ) {
      ( e.Node as ItemTreeNode ).UpdateImage();
    }

    /// <summary>
    /// Collapse uses the same update as expand, after the node's state has changed.
    /// </summary>
    void OnPatternsTreeAfterCollapse( object sender, TreeViewEventArgs e ) {
      ( e.Node as ItemTreeNode ).UpdateImage();
    }

    /// <summary>
    /// Overrides the designer texts with PatternResources strings, so it must run after
    /// InitializeComponent.
    /// </summary>
    void localizeTexts() {
      // Only these eight texts are replaced. The other designer strings, such as the accessible
      // names, stay as loaded.
      this.btnCancel.Text = PatternResources.GetString( "$dlg_pattern_wizard_cancel"         );
      this.btnOk.Text     = PatternResources.GetString( "$dlg_pattern_wizard_ok"             );
      this.label1.Text    = PatternResources.GetString( "$dlg_pattern_wizard_patterns"       );
      this.label5.Text    = PatternResources.GetString( "$dlg_pattern_wizard_trees"          );
      this.label4.Text    = PatternResources.GetString( "$dlg_pattern_wizard_property"       );
      this.tabpageDescription.Text = PatternResources.GetString( "$dlg_pattern_wizard_description"    );
      this.tabpageErrors.Text  = PatternResources.GetString( "$dlg_pattern_wizard_errors"           );
      this.Text           = PatternResources.GetString( "$dlg_pattern_wizard_title"          );
    }

  }
}
