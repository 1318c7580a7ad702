/*
 * Lets the user pick which audits or metrics to run, on which scope, and with what parameters,
 * then builds the run when the dialog closes with OK. The constructor works in one of two modes:
 * with no existing result view it builds the scope list and the item tree from the analyzer
 * registry and the saved current set; with a view it reuses that view's run model. Changes to the
 * tree go through pluginTree_AfterCheck and addItems, which keep node checks, folder colors and
 * the Start button in step. AuditsDialog_Closing saves the choices to CurrentSet and stores a
 * PerformQA that the caller reads through Runner.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.misc;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.Actions;
using Elrevia.Together.QAui.Core.Registry;
using Elrevia.Together.QAui.Gate;
using Elrevia.Together.QAui.MetricView;
using Elrevia.Together.QAui.QADialog;

namespace Elrevia.Together.QAui.QADialog {
  [System.Runtime.InteropServices.ComVisible(true)]
  [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
  internal class AuditsDialog : System.Windows.Forms.Form, ILogListener {
    private System.Windows.Forms.Panel pnl_Buttons;
    private System.Windows.Forms.Panel pnl_TreeAndProperties;
    private System.Windows.Forms.TreeView pluginTree;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.Button btn_Cancel;
    private System.Windows.Forms.Button btn_Start;
    private System.Windows.Forms.Panel pnl_Properties;
    /// <summary>
    /// Root of the item tree; addItems rebuilds every tree node from it, so it must be set before
    /// the first addItems call.
    /// </summary>
    private Elrevia.Together.QAui.Core.Registry.AuditItem qaRoot;
    private IStaticAnalyzer analizer;
    /// <summary>
    /// Result view being rerun; null means a fresh run, which turns on the scope combo and the
    /// registry-loading path.
    /// </summary>
    private IViewQA m_objTable;
    private ArrayList modelSelection; 
    private System.Windows.Forms.ToolTip toolTips;
    private System.ComponentModel.IContainer components;
    private string m_sSelection;
    private string language;
    private string platform;
    private bool m_bAudit;
    /// <summary>
    /// Either "audit." or "metric.", put in front of every resource key so one dialog serves both
    /// modes.
    /// </summary>
    private string m_sPrefix;
    private ITemplateFormatter templateManager = new com.elrevia.velbero.core.misc.template.SimpleTemplateFormatter();
    private System.Windows.Forms.Panel centralPanel;
    private System.Windows.Forms.Splitter splitter2;
    private System.Windows.Forms.Panel pnl_Description2;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ToolBar toolBar1;
    private System.Windows.Forms.ToolBarButton btn_Load;
    private System.Windows.Forms.ToolBarButton btn_Save;
    private System.Windows.Forms.ToolBarButton separator;
    private System.Windows.Forms.ToolBarButton btn_SelectAll;
    private System.Windows.Forms.ToolBarButton btn_UnselectAll;
    private System.Windows.Forms.ToolBarButton btn_SetDefault;
    private System.Windows.Forms.Label label_Scope;
    private System.Windows.Forms.ComboBox cmbx_Scope;    
    private System.Windows.Forms.Button btn_Help;
    private System.Windows.Forms.ContextMenu treeContextMenu;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.ToolBarButton btn_Find;
    private System.Windows.Forms.ToolBarButton separator2;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.ContextMenu dialogContextMenu;
    private System.Windows.Forms.MenuItem helpMenuItem;
    private System.Windows.Forms.WebBrowser webBrowser1;
    /// <summary>
    /// Double-click interval in ticks, for comparing with DateTime.Ticks; for example, 500 ms times
    /// 10,000 ticks per millisecond gives 5,000,000.
    /// </summary>
    private long doubleClickTime = System.Windows.Forms.SystemInformation.DoubleClickTime * TimeSpan.TicksPerMillisecond;
    /// <summary>
    /// Parallel to cmbx_Scope.Items by index: each entry is the element list that the scope entry
    /// at the same index runs on.
    /// </summary>
    private ArrayList scopeTag;
    /// <summary>
    /// Nonzero while the code itself changes check states, so pluginTree_AfterCheck ignores those
    /// events.
    /// </summary>
    private int antiLoop;
    /// <summary>
    /// Tick time of the last user check change; the expand and collapse handlers compare against it
    /// and then reset it to zero.
    /// </summary>
    private long clickTime;
    /// <summary>
    /// Stays null unless AuditsDialog_Closing finishes with OK and at least one analyzer selected.
    /// </summary>
    private PerformQA runner;

    internal AuditsDialog(IViewQA table,ArrayList selection,bool isAudit)  {
      modelSelection = selection;
      m_objTable = table;
      m_bAudit = isAudit;
      // The locale is set up before InitializeComponent so resource lookups below use it.
      IdeService.Instance.InitLocale();
      InitializeComponent();
      if (m_bAudit) {
        m_sPrefix = "audit.";
      }
      else {
        m_sPrefix = "metric.";
      }
      setupToolTips();
      this.Text = QAResources.GetString(m_sPrefix + "qaDialog.title");
      menuItem1.Text = QAResources.GetString(m_sPrefix + "qaDialog.tree.find");
      btn_Find.ToolTipText = QAResources.GetString(m_sPrefix + "qaDialog.tree.find");
      initScope();
      // Fresh run: language, platform and the analyzer registry come from the project of the first
      // scope entry, which initScope has already put into modelSelection.
      if (m_objTable == null) {
        language = ((PropertyMap)getProject()).getPropertyValue("$language");
        platform = getPlatform();
        analizer = new AuditsRegistry(m_bAudit).LoadVelbero();
        // The dialog listens to the analyzer log only while loading; the finally block removes it
        // even if initRoot throws.
        analizer.getLog().addLogListener(this);
        try {
          // Setting the index raises cmbx_Scope_SelectedIndexChanged; analizer and language are
          // already set, so the handler finds no language change.
          cmbx_Scope.SelectedIndex = 0;
          m_sSelection = cmbx_Scope.Text;
          initRoot(true);  
        }
        finally {
          analizer.getLog().removeLogListener(this);
        }
      }
      else {
        // Rerun: the whole state, tree root included, is taken from the existing run model, and no
        // current set is loaded.
        modelSelection = table.RunModel.ModelSelection;
        language = table.RunModel.Language;
        platform = table.RunModel.Platform;
        analizer = m_objTable.RunModel.Analyzer;
        qaRoot   = m_objTable.RunModel.Root;
        addItems();  
      }

      // Row height grows with the tree font; for example, a font height of 24.9 gives a1 = 1.08
      // and itemH = 18 + 19 = 37, while a height of 12.45 or less leaves the minimum of 18.
      float height    = pluginTree.Font.GetHeight();
      float a1        = (float)(height / 12.45 * 1.04 - 1);
      int   itemH     = 18 + (int)(a1 * 18 + 0.01); 

      if(itemH < 18)
        itemH = 18; 

      // The row height only ever grows, never shrinks below the designer value.
      if(pluginTree.ItemHeight < itemH)
        pluginTree.ItemHeight = itemH;
    }

  
    /// <summary>
    /// Log messages from loading the analyzers are only traced, and only in debug builds at error
    /// level.
    /// </summary>
    public void receive(IMessage message) {
      if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) { 
        Tracer.Trace(Tracer.ERROR,message.getMessage(templateManager)); 
      } 
    }

    private void setupToolTips() {
      string preffix = m_sPrefix + "qaDialog.tip.";
      btn_Save.ToolTipText = QAResources.GetString(preffix + "save");
      btn_Load.ToolTipText = QAResources.GetString(preffix + "load");
      btn_SelectAll.ToolTipText = QAResources.GetString(preffix + "select");
      btn_UnselectAll.ToolTipText = QAResources.GetString(preffix + "unselect");
      btn_SetDefault.ToolTipText = QAResources.GetString(preffix + "default");
    }

    /// <summary>
    /// Per-user file holding the last accepted choices: ".adt" for audits, ".mts" for metrics.
    /// initRoot(true) reads it and AuditsDialog_Closing writes it.
    /// </summary>
    private string CurrentSet {
      get {
        if (m_bAudit) {
          return FolderGate.GetInstance().GetQAUserApplicationHome() + "\\current.adt";
        }
        else {
         return FolderGate.GetInstance().GetQAUserApplicationHome() + "\\current.mts";
        }
      }
    }

    private void initScope() {
      // This also removes the two placeholder items the designer adds.
      cmbx_Scope.Items.Clear();
      if (m_objTable == null) {
        scopeTag = new ArrayList();
        // With a model selection there are two entries, the selection itself and its whole
        // project; with none there is one entry per project-level child of the model.
        if (modelSelection.Count > 0) {
          System.Text.StringBuilder selectionAsString = new System.Text.StringBuilder();
          for (int i = 0; i < modelSelection.Count; i++) {
            Entity element = modelSelection[i] as Entity;
            if (element != null) {
              if (selectionAsString.Length > 0) {
                selectionAsString.Append(", ");
              }
              selectionAsString.Append(element.getPropertyValue("$name"));
              // Up to six names are listed; for example, with eight selected entities, names 0 to
              // 5 are joined and then ", ..." is added. The index counts non-Entity items too.
              if (i == 5 && modelSelection.Count > (i+1)) {
                selectionAsString.Append(", ...");
                break;
              }
            }
          }
          cmbx_Scope.Items.Add(QAResources.GetString("audit.scope.item.selection","("+selectionAsString.ToString() + ")"));
          scopeTag.Add(modelSelection);
          cmbx_Scope.Items.Add(QAResources.GetString("audit.scope.item.model"));
          ArrayList projectElement = new ArrayList();
          projectElement.Add(getProject());
          scopeTag.Add(projectElement);
        }
        else {
          Elrevia.Together.OpenAPI3.Model.Elements.Model model = ModelAccess.getInstance();
          EntityEnumeration ee = ((Elrevia.Together.OpenAPI3.Model.Elements.Container)model).childEntities();
          while (ee.hasMoreElements()){
            Entity e = ee.next();
            // Library imports and projects in unsupported languages get no scope entry.
            if (e.getPropertyValue("$libraryImport") == null && BaseQAAction.isSupportedLanguage(e)) {
              cmbx_Scope.Items.Add(QAResources.GetString("audit.scope.item.project",e.getPropertyValue("$name")));
              ArrayList projectElement = new ArrayList();
              projectElement.Add(e);
              scopeTag.Add(projectElement);
            }
          }
        }
        // The first scope entry is the default selection the tree is built for.
        modelSelection = scopeTag[0] as ArrayList;
      }
      else {
        // In rerun mode the scope is fixed to the name of the earlier run.
        cmbx_Scope.Items.Add(m_objTable.RunModel.SelectionName);
        cmbx_Scope.Enabled = false;
        cmbx_Scope.SelectedIndex = 0;
        m_sSelection = cmbx_Scope.Text;
      }
    }

    /// <summary>
    /// Rebuilds the tree from qaRoot while keeping which top-level nodes were expanded and which
    /// node was selected, both matched by node text.
    /// </summary>
    private void addItems() {
      pluginTree.BeginUpdate();
      Hashtable hth = new Hashtable();
      for(int i=0;i<pluginTree.Nodes.Count;i++) {
        if (pluginTree.Nodes[i].IsExpanded) {
          hth[pluginTree.Nodes[i].Text] = "";
        }

      }
      string selected = null;
      if (pluginTree.SelectedNode != null) {
        selected = pluginTree.SelectedNode.Text;
      }
      pluginTree.Nodes.Clear();
      // Building nodes sets check states, which would otherwise run pluginTree_AfterCheck for
      // every node.
      antiLoop = 1;
      for (int i = 0; i < qaRoot.Count; i++) {
        Elrevia.Together.QAui.Core.Registry.AuditItem item = qaRoot[i];
        MyTreeNode subNode = new MyTreeNode(item);
        pluginTree.Nodes.Add((TreeNode)subNode);
        addItem(subNode,item, selected);
        if (hth.ContainsKey(subNode.Text)) {
          subNode.Expand();
        }
        // When several nodes share the selected text, the last one met wins, because addItem also
        // assigns SelectedNode.
        if (subNode.Text.Equals(selected)) {
          pluginTree.SelectedNode = subNode;
        }
      }
      antiLoop = 0;
      pluginTree.EndUpdate();
      pluginTree.Select();
      // Start is enabled only if some analyzer somewhere in the tree is enabled.
      btn_Start.Enabled = isExistSelectedItem(qaRoot);
    }

    /// <summary>
    /// Adds the children of item under node, depth first, and marks node checked when any child
    /// ends up checked.
    /// </summary>
    private void addItem(MyTreeNode node, Elrevia.Together.QAui.Core.Registry.AuditItem item,string selected) {
      for (int i = 0; i < item.Count; i++) {
        Elrevia.Together.QAui.Core.Registry.AuditItem anItem = item[i];
        // Each item is refreshed from its tag before its node is built, so the node shows the
        // state just loaded into the tag.
        anItem.UpdateFromTag();
        MyTreeNode subNode = new MyTreeNode(anItem);
        node.Nodes.Add((TreeNode)subNode);
        node.MyChecked |= subNode.MyChecked;
        addItem(subNode,anItem,selected);
        if (subNode.Text.Equals(selected)) {
          pluginTree.SelectedNode = subNode;
        }
      }
      // Colored only after all children are added, because the color depends on them.
      node.setupFolderColor();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditsDialog));
      this.pnl_Buttons = new System.Windows.Forms.Panel();
      this.btn_Help = new System.Windows.Forms.Button();
      this.btn_Start = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.pnl_TreeAndProperties = new System.Windows.Forms.Panel();
      this.pnl_Properties = new System.Windows.Forms.Panel();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.pluginTree = new System.Windows.Forms.TreeView();
      this.treeContextMenu = new System.Windows.Forms.ContextMenu();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.toolTips = new System.Windows.Forms.ToolTip(this.components);
      this.centralPanel = new System.Windows.Forms.Panel();
      this.pnl_Description2 = new System.Windows.Forms.Panel();
      this.webBrowser1 = new System.Windows.Forms.WebBrowser();
      this.splitter2 = new System.Windows.Forms.Splitter();
      this.toolBar1 = new System.Windows.Forms.ToolBar();
      this.btn_Load = new System.Windows.Forms.ToolBarButton();
      this.btn_Save = new System.Windows.Forms.ToolBarButton();
      this.separator = new System.Windows.Forms.ToolBarButton();
      this.btn_SelectAll = new System.Windows.Forms.ToolBarButton();
      this.btn_UnselectAll = new System.Windows.Forms.ToolBarButton();
      this.btn_SetDefault = new System.Windows.Forms.ToolBarButton();
      this.separator2 = new System.Windows.Forms.ToolBarButton();
      this.btn_Find = new System.Windows.Forms.ToolBarButton();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.label_Scope = new System.Windows.Forms.Label();
      this.cmbx_Scope = new System.Windows.Forms.ComboBox();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.dialogContextMenu = new System.Windows.Forms.ContextMenu();
      this.helpMenuItem = new System.Windows.Forms.MenuItem();
      this.pnl_Buttons.SuspendLayout();
      this.pnl_TreeAndProperties.SuspendLayout();
      this.centralPanel.SuspendLayout();
      this.pnl_Description2.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnl_Buttons
      // 
      this.pnl_Buttons.Controls.Add(this.btn_Help);
      this.pnl_Buttons.Controls.Add(this.btn_Start);
      this.pnl_Buttons.Controls.Add(this.btn_Cancel);
      resources.ApplyResources(this.pnl_Buttons, "pnl_Buttons");
      this.pnl_Buttons.Name = "pnl_Buttons";
      // 
      // btn_Help
      // 
      resources.ApplyResources(this.btn_Help, "btn_Help");
      this.btn_Help.Name = "btn_Help";
      this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
      // 
      // btn_Start
      // 
      resources.ApplyResources(this.btn_Start, "btn_Start");
      this.btn_Start.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_Start.Name = "btn_Start";
      // 
      // btn_Cancel
      // 
      resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Name = "btn_Cancel";
      // 
      // pnl_TreeAndProperties
      // 
      this.pnl_TreeAndProperties.Controls.Add(this.pnl_Properties);
      this.pnl_TreeAndProperties.Controls.Add(this.splitter1);
      this.pnl_TreeAndProperties.Controls.Add(this.pluginTree);
      resources.ApplyResources(this.pnl_TreeAndProperties, "pnl_TreeAndProperties");
      this.pnl_TreeAndProperties.Name = "pnl_TreeAndProperties";
      // 
      // pnl_Properties
      // 
      resources.ApplyResources(this.pnl_Properties, "pnl_Properties");
      this.pnl_Properties.Name = "pnl_Properties";
      // 
      // splitter1
      // 
      resources.ApplyResources(this.splitter1, "splitter1");
      this.splitter1.Name = "splitter1";
      this.splitter1.TabStop = false;
      // 
      // pluginTree
      // 
      this.pluginTree.CheckBoxes = true;
      this.pluginTree.ContextMenu = this.treeContextMenu;
      resources.ApplyResources(this.pluginTree, "pluginTree");
      this.pluginTree.HideSelection = false;
      this.pluginTree.ItemHeight = 18;
      this.pluginTree.Name = "pluginTree";
      this.pluginTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.pluginTree_AfterCheck);
      this.pluginTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.pluginTree_BeforeExpand);
      this.pluginTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.pluginTree_BeforeCollapse);
      this.pluginTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.pluginTree_AfterSelect);
      // 
      // treeContextMenu
      // 
      this.treeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.menuItem1});
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 0;
      resources.ApplyResources(this.menuItem1, "menuItem1");
      this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
      // 
      // centralPanel
      // 
      resources.ApplyResources(this.centralPanel, "centralPanel");
      this.centralPanel.Controls.Add(this.pnl_Description2);
      this.centralPanel.Controls.Add(this.splitter2);
      this.centralPanel.Controls.Add(this.pnl_TreeAndProperties);
      this.centralPanel.Name = "centralPanel";
      // 
      // pnl_Description2
      // 
      this.pnl_Description2.Controls.Add(this.webBrowser1);
      resources.ApplyResources(this.pnl_Description2, "pnl_Description2");
      this.pnl_Description2.Name = "pnl_Description2";
      // 
      // webBrowser1
      // 
      resources.ApplyResources(this.webBrowser1, "webBrowser1");
      this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowser1.Name = "webBrowser1";
      this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
      // 
      // splitter2
      // 
      this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
      resources.ApplyResources(this.splitter2, "splitter2");
      this.splitter2.Name = "splitter2";
      this.splitter2.TabStop = false;
      // 
      // toolBar1
      // 
      resources.ApplyResources(this.toolBar1, "toolBar1");
      this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                this.btn_Load,
                                                                                this.btn_Save,
                                                                                this.separator,
                                                                                this.btn_SelectAll,
                                                                                this.btn_UnselectAll,
                                                                                this.btn_SetDefault,
                                                                                this.separator2,
                                                                                this.btn_Find});
      this.toolBar1.Divider = false;
      this.toolBar1.ImageList = this.imageList1;
      this.toolBar1.Name = "toolBar1";
      this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
      this.toolBar1.ButtonDropDown += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
      // 
      // btn_Load
      // 
      resources.ApplyResources(this.btn_Load, "btn_Load");
      // 
      // btn_Save
      // 
      resources.ApplyResources(this.btn_Save, "btn_Save");
      // 
      // separator
      // 
      resources.ApplyResources(this.separator, "separator");
      // 
      // btn_SelectAll
      // 
      resources.ApplyResources(this.btn_SelectAll, "btn_SelectAll");
      // 
      // btn_UnselectAll
      // 
      resources.ApplyResources(this.btn_UnselectAll, "btn_UnselectAll");
      // 
      // btn_SetDefault
      // 
      resources.ApplyResources(this.btn_SetDefault, "btn_SetDefault");
      // 
      // separator2
      // 
      resources.ApplyResources(this.separator2, "separator2");
      // 
      // btn_Find
      // 
      resources.ApplyResources(this.btn_Find, "btn_Find");
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      this.imageList1.Images.SetKeyName(9, "");
      this.imageList1.Images.SetKeyName(10, "");
      // 
      // label_Scope
      // 
      resources.ApplyResources(this.label_Scope, "label_Scope");
      this.label_Scope.Name = "label_Scope";
      // 
      // cmbx_Scope
      // 
      resources.ApplyResources(this.cmbx_Scope, "cmbx_Scope");
      this.cmbx_Scope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbx_Scope.Items.AddRange(new object[] {
                                                    resources.GetString("cmbx_Scope.Items"),
                                                    resources.GetString("cmbx_Scope.Items1")});
      this.cmbx_Scope.Name = "cmbx_Scope";
      this.cmbx_Scope.SelectedIndexChanged += new System.EventHandler(this.cmbx_Scope_SelectedIndexChanged);
      // 
      // dialogContextMenu
      // 
      this.dialogContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.helpMenuItem});
      // 
      // helpMenuItem
      // 
      this.helpMenuItem.Index = 0;
      resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
      this.helpMenuItem.Click += new System.EventHandler(this.btn_Help_Click);
      // 
      // AuditsDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AcceptButton = this.btn_Start;
      this.CancelButton = this.btn_Cancel;
      this.ContextMenu = this.dialogContextMenu;
      this.Controls.Add(this.cmbx_Scope);
      this.Controls.Add(this.label_Scope);
      this.Controls.Add(this.toolBar1);
      this.Controls.Add(this.centralPanel);
      this.Controls.Add(this.pnl_Buttons);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AuditsDialog";
      this.ShowInTaskbar = false;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.AuditsDialog_Closing);
      this.pnl_Buttons.ResumeLayout(false);
      this.pnl_TreeAndProperties.ResumeLayout(false);
      this.centralPanel.ResumeLayout(false);
      this.pnl_Description2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		#endregion

    /// <summary>
    /// Replaces the parameter grid and the help page with those of the selected item;
    /// pluginTree_AfterCheck also calls this for the selected node, so the grid follows check
    /// changes.
    /// </summary>
    private void pluginTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
      Elrevia.Together.QAui.Core.Registry.AuditItem item = null;
      object o;
      if (e != null) {
        o = e.Node.Tag;
        item = o as Elrevia.Together.QAui.Core.Registry.AuditItem;
      }
      pnl_Properties.Controls.Clear();
      if (item!=null&&item.Parameters!=null)
      {
        ParametersGrid grid = new ParametersGrid(item.Parameters, language);
        System.Windows.Forms.Control control = grid.UI;
        if (control != null) {
          control.Dock = DockStyle.Fill;
          pnl_Properties.Controls.Add(control);
        }
        SetDescriptionText(item);
      }
      else
      {
        // Items with no parameters, and a null event, still get an empty grid, so the previous
        // item's grid never stays visible.
        ParametersGrid grid = new ParametersGrid(null, language);
        System.Windows.Forms.Control control = grid.UI;
        if (control != null) {
          control.Dock = DockStyle.Fill;
          pnl_Properties.Controls.Add(control);
        }
        SetDescriptionText(null);
      }
    }

    /// <summary>
    /// Shows the item's help page when its tag is an analyzer descriptor with an explanation file,
    /// and otherwise a blank page; navigation errors are only traced.
    /// </summary>
    private void SetDescriptionText(Elrevia.Together.QAui.Core.Registry.AuditItem item) {
      if (item != null && item.Tag != null && item.Tag is IAnalyzerDescriptor) {
        string file = Opener.ExplanationHtmlFile((IAnalyzerDescriptor)item.Tag,language);
        if (file != null) {
          try {
            webBrowser1.Navigate("file://" + file);
          }
          catch (Exception e) {
            if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
              Tracer.Trace(Tracer.ERROR, e);
            }
          }
        }
      }
      else {
        try {
          webBrowser1.Navigate("about:blank");
        }
        catch (Exception e) {
          if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
            Tracer.Trace(Tracer.ERROR, e);
          }
        }
      }
      // Focus goes back to the tree so keyboard navigation and checking keep working.
      pluginTree.Select();
    }

    /// <summary>
    /// Loading a page can move focus to the browser, so focus is returned to the tree when the load
    /// finishes.
    /// </summary>
    private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
      pluginTree.Select();
    }
    
    /// <summary>
    /// Within one double-click interval after a check change, the expand or collapse is cancelled,
    /// so quickly clicking a check box twice does not also fold the node.
    /// </summary>
    private void pluginTree_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
      long now = DateTime.Now.Ticks;
      long diff = now - clickTime;
      if (clickTime > 0 && diff < doubleClickTime) {
        e.Cancel = true;
      }
      clickTime = 0;
    }

    private void pluginTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
      long now = DateTime.Now.Ticks;
      long diff = now - clickTime;
      if (clickTime > 0 && diff < doubleClickTime) {
        e.Cancel = true;
      }
      clickTime = 0;
    }

    /// <summary>
    /// Applies the new check state of a node to its direct children, refreshes their parameter
    /// states and the folder colors of the node and its parent, then updates the grid and the Start
    /// button.
    /// </summary>
    private void pluginTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e) {
      // Ignores check events raised while addItems or this handler itself is changing nodes.
      if (antiLoop > 0) {
        return;
      }
      // The time is taken before the work so the double-click window starts from the click itself.
      long now = DateTime.Now.Ticks;
      pluginTree.BeginUpdate();
      antiLoop++;
      MyTreeNode node = e.Node as MyTreeNode;
      node.setEnabledAuditParameter();
      bool sel = node.MyChecked;
      TreeNodeCollection children = node.Nodes;
      if (children != null) {
        for (int i = 0; i < children.Count; i++) {
          MyTreeNode cNode = children[i] as MyTreeNode;
          cNode.MyChecked = sel;
          cNode.setEnabledAuditParameter();
        }
      }
      node.setupFolderColor();
      MyTreeNode parent = node.Parent as MyTreeNode;
      if (parent != null) {
        parent.setupFolderColor();
      }
      antiLoop--;
      pluginTree.EndUpdate();
      if (e.Node.Equals(pluginTree.SelectedNode)) {
        pluginTree_AfterSelect(sender,e);
      }
      btn_Start.Enabled = isExistSelectedItem(qaRoot);
      clickTime = now;
    }

    /// <summary>
    /// Analyzer leaves report their Enabled flag; any other item is true when some descendant is,
    /// so an empty group gives false.
    /// </summary>
    private bool isExistSelectedItem(Elrevia.Together.QAui.Core.Registry.AuditItem item) {
      if (item.Type == AuditItem.QA_ANALYZER) {
        return item.Enabled;
      }
      for (int i = 0; i < item.Count; i++) {
        if (isExistSelectedItem(item[i])) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Rebuilds qaRoot from the registries of at most the first two code inspectors; with none,
    /// qaRoot is left as it was. When current is true the saved CurrentSet is applied before the
    /// tree is rebuilt; otherwise the registry defaults stay.
    /// </summary>
    private void initRoot(bool current) {
      ICodeInspectorDescriptor[] analizers = analizer.getCodeInspectors();
      if (analizers.Length == 1) {
        IAnalyzerRegistry[] analizersRegistry = new IAnalyzerRegistry[] { analizers[0].getRegistry() };
        qaRoot = new Elrevia.Together.QAui.Core.Registry.AuditItem(null, analizersRegistry, language, platform);
      }
      else if (analizers.Length >1) {
        IAnalyzerRegistry[] analizersRegistry = new IAnalyzerRegistry[] {analizers[0].getRegistry(),analizers[1].getRegistry()};
        qaRoot = new Elrevia.Together.QAui.Core.Registry.AuditItem(null, analizersRegistry, language, platform);
      }
      if (current) {
        string filePath = CurrentSet;
        if (File.Exists(filePath)) {
          try {
            // A file that fails to load is reported to the IDE output, and the tree is still built
            // from the defaults.
            XMLConfigStorage.loadSettings(new java.io.File(filePath),new FactoryQAModel(qaRoot,false).getAnalizers()); 
          }
          catch(Exception e) {
            if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) { Tracer.Trace(Tracer.ERROR,e); }
            IdeCoreAccess.IdeOutput.Add(QAResources.GetString(m_sPrefix + "load.set.error",filePath,e.Message));  
          }
        }
      }
      addItems();
    }

    /// <summary>
    /// Returns the first selected element if it is a project, otherwise its nearest project
    /// ancestor; returns null when the selection is empty or its first item is not an Entity.
    /// </summary>
    private Entity getProject() {
      if (modelSelection != null && modelSelection.Count > 0) {
        Entity modelElement = modelSelection[0] as Entity;
        if (modelElement != null) {
          if ("Project".Equals(modelElement.getUniqueName().getMetaclass())) {
            return modelElement;
          }
          return ModelSearchHelper.FindParentByMetaclass(modelElement,"Project",true);
        }
      }
      return null;
    }

    private string getPlatform() {
      return CommonRunModel.getPlatform(getProject());
    }

    /// <summary>
    /// Only an OK close does any work. With no analyzers selected the close is cancelled and the
    /// dialog stays open.
    /// </summary>
    private void AuditsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      e.Cancel = false;
      if (this.DialogResult != DialogResult.OK ) {
        return;
      }
      FactoryQAModel factory = null;
      if (m_bAudit) {
        factory = new FactoryAuditModel(qaRoot,true);
      }
      else {
        factory = new FactoryMetricModel(qaRoot,true);
      }
      if (factory.getAnalizers().Length == 0) {         
         string mess = QAResources.GetString(m_sPrefix + "run.message.start");
         string rerunCaption = QAResources.GetString("audit.run.message.confirm");
        
        System.Windows.Forms.MessageBox.Show(this,mess,rerunCaption,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Question);
          e.Cancel = true; 
          return; 
      }
      // The choices are saved as the current set before the run is built, so a save failure is
      // reported but does not stop the run.
      string file = CurrentSet;
      try {
        XMLConfigStorage.saveSettings(new java.io.File(file),new FactoryQAModel(qaRoot,false).getAnalizers()); 
      }
      catch(Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) { Tracer.Trace(Tracer.ERROR,ex); }
        IdeCoreAccess.IdeOutput.Add(QAResources.GetString(m_sPrefix + "save.set.error",file,ex.Message));  
      }
      ILogListener listener = factory.Listener;
      CommonRunModel runModel;
      // The run model type follows the mode, but both get the same analyzer, tree, scope and
      // language.
      if (m_bAudit) {
        runModel = new AuditRunModel(analizer,listener,qaRoot,modelSelection,m_sSelection,language,platform);
      }
      else {
        runModel = new MetricRunModel(analizer,listener,qaRoot,modelSelection,m_sSelection,language,platform);
      }
      runner = new PerformQA(runModel,factory,m_objTable,m_bAudit);
    }

    internal PerformQA Runner {
      get { return runner;}
    }

    /// <summary>
    /// Handles both ButtonClick and ButtonDropDown, sending each toolbar button to its own handler;
    /// Find shares the tree context menu handler.
    /// </summary>
    private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
      if (btn_Load.Equals(e.Button)) {
        btn_Load_Click();
      }
      else if (btn_Save.Equals(e.Button)) {
        btn_Save_Click();
      }
      else if (btn_SelectAll.Equals(e.Button)) {
        btn_SelectAll_Click();
      }
      else if (btn_UnselectAll.Equals(e.Button)) {
        btn_UnselectAll_Click();
      }
      else if (btn_SetDefault.Equals(e.Button)) {
        btn_SetDefault_Click();
      }
      else if (btn_Find.Equals(e.Button)) {
        menuItem1_Click(sender, e);
      }
    }

    /// <summary>
    /// Switching scope in a fresh run changes the element list; when the new project's language
    /// differs, the tree is rebuilt with registry defaults and the current set is not reloaded. Any
    /// error is only traced.
    /// </summary>
    private void cmbx_Scope_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      try {
        if (m_objTable == null) {
          m_sSelection = cmbx_Scope.Text;
          modelSelection = scopeTag[cmbx_Scope.SelectedIndex] as ArrayList;
          string lang = ((PropertyMap)getProject()).getPropertyValue("$language");
          if (!lang.Equals(language) && analizer != null) {
            language = lang;
            initRoot(false);
          }
          else {
            pluginTree.Select();
          }
        }

      }
      catch(Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR,ex);
        }
      }
    }

    private void btn_Load_Click() {
      using (OpenFileDialog fileDialog  = new OpenFileDialog()) {
        fileDialog.CheckFileExists = true;
        fileDialog.RestoreDirectory = true;
        fileDialog.Filter = QAResources.GetString(m_sPrefix + "set.extension");
        // FilterIndex is one-based, so this picks the third pair in the resource filter string.
        fileDialog.FilterIndex = 3;
        fileDialog.Title = QAResources.GetString(m_sPrefix + "load.set.title");
        if (fileDialog.ShowDialog(this) == DialogResult.OK) {  
         try {
            // Loaded settings are written into the existing analyzers, and addItems then rebuilds
            // the nodes from them.
            XMLConfigStorage.loadSettings(new java.io.File(fileDialog.FileName),new FactoryQAModel(qaRoot,false).getAnalizers()); 

            addItems();
          }
          catch(Exception ex) {
            if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) { Tracer.Trace(Tracer.ERROR,ex); }
            IdeCoreAccess.IdeOutput.Add(QAResources.GetString(m_sPrefix + "load.set.error",fileDialog.FileName,ex.Message));  
          }
        }
      }
    }

    private void btn_Save_Click() {  
      using (SaveFileDialog fileDialog  = new SaveFileDialog()) {
        fileDialog.CheckFileExists = false;
        fileDialog.RestoreDirectory = true;
        fileDialog.Filter = QAResources.GetString(m_sPrefix + "set.extension");
        fileDialog.FilterIndex = 3;
        fileDialog.Title = QAResources.GetString(m_sPrefix + "save.set.title");
        if (fileDialog.ShowDialog(this) == DialogResult.OK) {  
          string backup = null;
          if (File.Exists(fileDialog.FileName)) {
            backup = Path.GetTempFileName();
            File.Copy(fileDialog.FileName, backup, true);
            File.Delete(fileDialog.FileName);
          }
          try {
            XMLConfigStorage.saveSettings(new java.io.File(fileDialog.FileName),new FactoryQAModel(qaRoot,false).getAnalizers()); 
          }
          catch(Exception ex) {
            if (backup != null) { File.Copy(backup, fileDialog.FileName, true); }
            if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) { Tracer.Trace(Tracer.ERROR,ex); }
            IdeCoreAccess.IdeOutput.Add(QAResources.GetString(m_sPrefix + "save.set.error",fileDialog.FileName,ex.Message));  
          }
          if (backup != null) { File.Delete(backup); }
        }
        pluginTree.Select();
      }
    }

    /// <summary>
    /// Only the top-level nodes are checked directly here and each is recolored afterwards.
    /// </summary>
    private void btn_SelectAll_Click() {
      for (int i = 0; i < pluginTree.Nodes.Count; i++) {
        MyTreeNode node = pluginTree.Nodes[i] as MyTreeNode;
        node.MyChecked = true;
        node.setupFolderColor();
      }
      pluginTree.Select();
    }

    private void btn_UnselectAll_Click() {
      for (int i = 0; i < pluginTree.Nodes.Count; i++) {
        MyTreeNode node = pluginTree.Nodes[i] as MyTreeNode;
        node.MyChecked = false;
        node.setupFolderColor();
      }
      pluginTree.Select();
    }

    /// <summary>
    /// Rebuilds from registry defaults without the saved set; addItems restores the selection by
    /// text, and the node is then scrolled into view.
    /// </summary>
    private void btn_SetDefault_Click() {
      initRoot(false);
      if(pluginTree.SelectedNode != null)
        pluginTree.SelectedNode.EnsureVisible();
    }

    /// <summary>
    /// Opens the audits or metrics help topic, depending on the mode.
    /// </summary>
    private void ShowHelp() {
      IIdeService ide = OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;
      if (m_bAudit) {
        ide.ShowHelpTopicFromKeyword("Help.Topic.AuditsDialog");   
      }
      else {
        ide.ShowHelpTopicFromKeyword("Help.Topic.MetricsDialog");  
      }
    }

    protected override void OnHelpRequested(HelpEventArgs hevent) { 
      ShowHelp();
      // Marking the event handled stops F1 help from being passed on to parent controls.
      hevent.Handled = true;
    }

    private void btn_Help_Click(object sender, System.EventArgs e) 
    {
      ShowHelp();
    }

    /// <summary>
    /// Opens the find dialog over the tree, from the context menu or the toolbar Find button; any
    /// error is only traced.
    /// </summary>
    private void menuItem1_Click(object sender, System.EventArgs e)
    {
      try {
        using (FindID findDialog = new FindID(pluginTree, m_sPrefix)) {       
          findDialog.ShowDialog((IWin32Window) this); 
        } 
      }
      catch(Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR,ex);
        }
      }
    }
  }
}
