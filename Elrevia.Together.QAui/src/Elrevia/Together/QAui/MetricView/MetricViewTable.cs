/*
 * Shows one metric run as a tree of project elements beside a table of metric values for the
 * selected element. Choosing a tree node, or changing the level or expand-all filters, rebuilds
 * the table from that node, so lastNode, the filter flags and the cached column headers together
 * decide what the table shows. Mouse handlers on both controls record the element and column under
 * the pointer in contextItem and contextColumn. The menu handlers read those fields to open
 * source, show a metric description or draw kiviat and bar charts. Refresh and restart hand the
 * run to QAManagerAccess.Manager, but only when no run is in progress and the model has a project.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Web;
using com.elrevia.jci;
using com.elrevia.velbero.core.constraint;
using com.elrevia.velbero.core.metric;
using com.elrevia.velbero.core.style;
using com.elrevia.velbero.util;
using Elrevia.Together.QAui.Core.TreeModel;
using Elrevia.Together.QAui.ArchivistAuditService;
using Elrevia.Together.QAui.Gate;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.QADialog;
using Elrevia.Together.QAui.RuntimeTarget;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.Diagram.Manager;
using Elrevia.Together.DrawingSurface;
using Elrevia.Together.InternalAPI;
using Elrevia.Together.InternalAPI.UI;
using Elrevia.Together.Diagram.Utils;
using Elrevia.SCI;

namespace Elrevia.Together.QAui.MetricView {
  /**
   * Metric table.
   */
  
  internal class MetricViewTable : UserControl, IViewQA {
    /// <summary>
    /// Supplies the element tree and the metric list that every table rebuild reads; cleanup sets
    /// it to null after disposing the control.
    /// </summary>
    private MetricRunModel metricRunModel; 

    private Panel panel1;
    private Splitter splitter1;
    private TreeView myTree;
    private ImageList imageList1;
    private Container components;
    private ContextMenu listContextMenu;
    private ListView myList;
    /// <summary>
    /// Element under the last mouse-down on the tree or the table; OpenSource and ShowKiviat read
    /// it when their menu items are clicked.
    /// </summary>
    private MetricTreeItem contextItem;
    private ToolTip toolTip1;
    /// <summary>
    /// Column under the pointer: 0 is the Name column, 1 to MetricCount select metric index
    /// contextColumn - 1, and -1 comes from MouseMove when nothing applies. Both mouse handlers
    /// overwrite it.
    /// </summary>
    private int contextColumn;
    /// <summary>
    /// Column headers keyed by header text, which is the Name caption or a metric id. A rebuilt
    /// table reuses the same header objects, so user-set widths survive.
    /// </summary>
    private Hashtable lastColumns = new Hashtable();
    /// <summary>
    /// Menu and column captions are read from resources once, when the type is first used.
    /// </summary>
    private static  String OPEN_SOURCE = QAResources.GetString("audit.table.open_source");
    private static  String SHOW_DESCRIPTION = QAResources.GetString("audit.table.show_description");
    private static  String KIVIAT_CHART = QAResources.GetString("metric.table.open_kiviat");
    private static  String BAR_CHART = QAResources.GetString("metric.table.open_bar");
    private static  String NAME_COLUMN = QAResources.GetString("metric.table.name");

    private EnableButton toolBoxCallBack;
    
    private bool controlDisposed = false;
    /// <summary>
    /// All level filters start on, so every kind of row is shown; with expand-all off, only direct
    /// children of the selected node are listed.
    /// </summary>
    private bool isExpandAll = false;
    private bool isNamespace = true;
    private bool isClass = true;
    private bool isMethod = true;
    
    /// <summary>
    /// A value of -1 means no column has been clicked yet; sortDirection is always 1 or -1 and is
    /// handed to the comparer.
    /// </summary>
    private int sortColumn = -1;
    private int sortDirection = 1;
    /// <summary>
    /// Tree item currently shown in the table; filter changes rebuild the table from it.
    /// </summary>
    private MetricTreeItem lastNode = null;
    
    /// <summary>
    /// Chart files get their names on first use and keep them, so each new chart of a kind
    /// overwrites the same file.
    /// </summary>
    private String tempKiviatFile = null;
    private String tempBarFile = null;
       
    private int mouseX;
    private int mouseY;
    
    /// <summary>
    /// Text of the tooltip currently set on the table, compared on each move so an unchanged tip is
    /// not set again; null after tips are removed.
    /// </summary>
    private String lastName = null;

    // *********************************************************************
    // CONSTRUCTOR(s)
    // *********************************************************************

    internal MetricViewTable(MetricRunModel model) {
      // The model must be stored before initModel, and InitializeComponent must run first because
      // initModel fills myTree.
      this.metricRunModel = model;
      IdeService.Instance.InitLocale();
      InitializeComponent();
      this.Dock = System.Windows.Forms.DockStyle.Fill;
      initModel();
    } // End MetricViewTable

    /// <summary>
    /// Dispose(true) sets controlDisposed and releases the components; the model reference is
    /// dropped afterwards.
    /// </summary>
    internal void cleanup() {
      Dispose(true);
      metricRunModel = null;
    } // End cleanup

    public CommonRunModel RunModel {
      get { return metricRunModel; }
    } // End getRunModel

    /// <summary>
    /// Swaps in the new run, rebuilds the tree and the table from it, and enables the toolbox
    /// buttons again.
    /// </summary>
    public void Refresh(CommonRunModel model) {
      metricRunModel = model as MetricRunModel;
      initModel();
      OnGroupBy();
      updateToolBox();
    } // End refresh

    /// <summary>
    /// Rebuilds the tree from a fresh root created from the model's list. The table for that root
    /// is filled directly, without selecting the node in the tree.
    /// </summary>
    private void initModel() {
      TreeNodeCollection rootCollection  = myTree.Nodes;
      rootCollection.Clear();
      TreeNode rootNode = metricRunModel.List.createTree();
      rootCollection.Add(rootNode);
      initList(rootNode as MetricTreeItem);
    } // End initModel

    // *********************************************************************
    // DESIGNER CODE
    // *********************************************************************
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MetricViewTable));
      this.panel1 = new System.Windows.Forms.Panel();
      this.myList = new System.Windows.Forms.ListView();
      this.listContextMenu = new System.Windows.Forms.ContextMenu();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.myTree = new System.Windows.Forms.TreeView();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.AccessibleDescription = ((string)(resources.GetObject("panel1.AccessibleDescription")));
      this.panel1.AccessibleName = ((string)(resources.GetObject("panel1.AccessibleName")));
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
      this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
      this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
      this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
      this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
      this.panel1.Controls.Add(this.myList);
      this.panel1.Controls.Add(this.splitter1);
      this.panel1.Controls.Add(this.myTree);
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
      this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
      this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
      // 
      // myList
      // 
      this.myList.AccessibleDescription = resources.GetString("myList.AccessibleDescription");
      this.myList.AccessibleName = resources.GetString("myList.AccessibleName");
      this.myList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("myList.Alignment")));
      this.myList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("myList.Anchor")));
      this.myList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("myList.BackgroundImage")));
      this.myList.ContextMenu = this.listContextMenu;
      this.myList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("myList.Dock")));
      this.myList.Enabled = ((bool)(resources.GetObject("myList.Enabled")));
      this.myList.Font = ((System.Drawing.Font)(resources.GetObject("myList.Font")));
      this.myList.FullRowSelect = true;
      this.myList.GridLines = true;
      this.myList.HideSelection = false;
      this.myList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("myList.ImeMode")));
      this.myList.LabelWrap = ((bool)(resources.GetObject("myList.LabelWrap")));
      this.myList.Location = ((System.Drawing.Point)(resources.GetObject("myList.Location")));
      this.myList.Name = "myList";
      this.myList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("myList.RightToLeft")));
      this.myList.Size = ((System.Drawing.Size)(resources.GetObject("myList.Size")));
      this.myList.SmallImageList = this.imageList1;
      this.myList.TabIndex = ((int)(resources.GetObject("myList.TabIndex")));
      this.myList.Text = resources.GetString("myList.Text");
      this.toolTip1.SetToolTip(this.myList, resources.GetString("myList.ToolTip"));
      this.myList.View = System.Windows.Forms.View.Details;
      this.myList.Visible = ((bool)(resources.GetObject("myList.Visible")));
      this.myList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myList_MouseDown);
      this.myList.DoubleClick += new System.EventHandler(this.myList_DoubleClick);
      this.myList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.myList_ColumnClick);
      this.myList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.myList_MouseMove);
      this.myList.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.myTree_HelpRequested);
      // 
      // listContextMenu
      // 
      this.listContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listContextMenu.RightToLeft")));
      // 
      // imageList1
      // 
      this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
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
      this.toolTip1.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
      this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
      // 
      // myTree
      // 
      this.myTree.AccessibleDescription = resources.GetString("myTree.AccessibleDescription");
      this.myTree.AccessibleName = resources.GetString("myTree.AccessibleName");
      this.myTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("myTree.Anchor")));
      this.myTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("myTree.BackgroundImage")));
      this.myTree.ContextMenu = this.listContextMenu;
      this.myTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("myTree.Dock")));
      this.myTree.Enabled = ((bool)(resources.GetObject("myTree.Enabled")));
      this.myTree.Font = ((System.Drawing.Font)(resources.GetObject("myTree.Font")));
      this.myTree.HideSelection = false;
      this.myTree.ImageIndex = ((int)(resources.GetObject("myTree.ImageIndex")));
      this.myTree.ImageList = this.imageList1;
      this.myTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("myTree.ImeMode")));
      this.myTree.Indent = ((int)(resources.GetObject("myTree.Indent")));
      this.myTree.ItemHeight = ((int)(resources.GetObject("myTree.ItemHeight")));
      this.myTree.Location = ((System.Drawing.Point)(resources.GetObject("myTree.Location")));
      this.myTree.Name = "myTree";
      this.myTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("myTree.RightToLeft")));
      this.myTree.SelectedImageIndex = ((int)(resources.GetObject("myTree.SelectedImageIndex")));
      this.myTree.Size = ((System.Drawing.Size)(resources.GetObject("myTree.Size")));
      this.myTree.TabIndex = ((int)(resources.GetObject("myTree.TabIndex")));
      this.myTree.Text = resources.GetString("myTree.Text");
      this.toolTip1.SetToolTip(this.myTree, resources.GetString("myTree.ToolTip"));
      this.myTree.Visible = ((bool)(resources.GetObject("myTree.Visible")));
      this.myTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myTree_MouseDown);
      this.myTree.DoubleClick += new System.EventHandler(this.myTree_DoubleClick);
      this.myTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.myTree_AfterSelect);
      this.myTree.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.myTree_HelpRequested);
      // 
      // MetricViewTable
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
      this.Name = "MetricViewTable";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.myTree_HelpRequested);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private void OnGroupBy() {
    } // End OnGroupBy

    /// <summary>
    /// Does nothing while a run is in progress or when the model has no project; otherwise opens
    /// the run dialog for this view. Exceptions are traced only when debug tracing allows the error
    /// level; otherwise they are dropped.
    /// </summary>
    internal void OnRestart() {
      try {
        ////////////////////////////////////////////////////////////////////////
        /// Run in progress, do nothing
        ////////////////////////////////////////////////////////////////////////
        if (QAManagerAccess.Manager.isQAinProgress) {
          return;
        }
        ////////////////////////////////////////////////////////////////////////
        /// Check project for validity
        ////////////////////////////////////////////////////////////////////////
        if (metricRunModel.getProject() == null) {
          return;
        }
        ////////////////////////////////////////////////////////////////////////
        /// Restart applet
        ////////////////////////////////////////////////////////////////////////
        QAManagerAccess.Manager.RunQADialog(this);
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, "Not catched exception:", ex);
        }
      }
    } // End OnRestart

    /// <summary>
    /// Same guards as OnRestart. Rebuilds the metric model from the run's root and stores the new
    /// metric list in the run model before the run starts, so later table rebuilds use the new
    /// columns.
    /// </summary>
    internal void OnRefresh() {
      try {
        ////////////////////////////////////////////////////////////////////////
        /// Run in progress, do nothing
        ////////////////////////////////////////////////////////////////////////
        if (QAManagerAccess.Manager.isQAinProgress) {
          return;
        }
        ////////////////////////////////////////////////////////////////////////
        /// Check project for validity
        ////////////////////////////////////////////////////////////////////////
        if (metricRunModel.getProject() == null) {
          return;
        }
        ////////////////////////////////////////////////////////////////////////
        /// Refresh applet
        ////////////////////////////////////////////////////////////////////////
        FactoryMetricModel model = new FactoryMetricModel(metricRunModel.Root,
          true);
        // We are setting the metrics here
        // because they will probably change
        MetricTreeItems metricList = model.Metrics;
        metricRunModel.List = metricList;
        QAManagerAccess.Manager.RunQA(
        new PerformQA(metricRunModel, (FactoryQAModel)model, this, false));
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, "Not catched exception:", ex);
        }
      }
    } // End OnRefresh
    /// <summary>
    /// controlDisposed is set before anything is released, even when disposing is false. components
    /// owns imageList1 and toolTip1.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      controlDisposed = true;
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Reports the flag set by this class's Dispose.
    /// </summary>
    public bool IsDisposed {
      get { return controlDisposed; }
    } // End isDisposed
    

    /// <summary>
    /// Opens the save dialog modally over the IDE main window; the using block disposes the dialog
    /// once it closes.
    /// </summary>
    internal void OnSave() {
      using (SaveMetric saveDialog = new SaveMetric(this)) {
              saveDialog.ShowDialog(IdeService.Instance.MainIDEWindow);
      }
    } // End OnSave

    /// <summary>
    /// name must be exactly "Namespace", "Class" or "Method". Any other name changes no flag but
    /// still rebuilds the table. Example: OnSetFilter("Class", false) at once removes class rows
    /// from the current table. Nothing is rebuilt before a node has been shown.
    /// </summary>
    internal void OnSetFilter(String name, bool push) {
      if ("Namespace".Equals(name)) {
        isNamespace = push;
      } else if ("Class".Equals(name)) {
        isClass = push;
      } else if ("Method".Equals(name)) {
        isMethod = push;
      }
      if(lastNode != null) {
        initList(lastNode);
      }
    } // End OnSetFilter

     /// <summary>
     /// Switches between listing direct children and listing the whole subtree, and rebuilds the
     /// current table.
     /// </summary>
     internal void OnExpandFilter(bool push) {
      isExpandAll = push;
      if(lastNode != null) {
        initList(lastNode);
      }
    } // End OnExpandFilter
    internal  MetricRunModel MetricRunModel {
      get {  return  metricRunModel;  }
    } // End MetricRunModel 

    public void setEnableToolBoxDelegate(EnableButton eb) {
      toolBoxCallBack = eb;
      updateToolBox();
    } // End setEnableToolBoxDelegate

    /// <summary>
    /// Every button is always enabled, and nothing happens until the host has passed a delegate.
    /// </summary>
    private void updateToolBox() {
      if (toolBoxCallBack != null) {
        toolBoxCallBack("Print", true);
        toolBoxCallBack("Save", true);
        toolBoxCallBack("Restart", true);
        toolBoxCallBack("Refresh", true);
      }
    } // End updateToolBox
   
    /// <summary>
    /// A node that is not a MetricTreeItem becomes null here, which leaves the table empty and
    /// without columns.
    /// </summary>
    private void myTree_AfterSelect(object sender, TreeViewEventArgs e) {
      initList(e.Node as MetricTreeItem);
    } // End myTree_AfterSelect

    /// <summary>
    /// Rebuilds columns and rows for item. There is one Name column, then one column per metric in
    /// model order, so metric k sits in column k + 1. This is the mapping the mouse handlers undo
    /// with contextColumn - 1. The selected element's own row comes first, then its descendants.
    /// </summary>
    private void initList(MetricTreeItem item) {
      myList.BeginUpdate();
      myList.SelectedItems.Clear();
      myList.Items.Clear();
      // Caches every current header before the columns are cleared, so the loop below can add the
      // same objects again.
      for (int i = 0; i < myList.Columns.Count; i++) {
         ColumnHeader header = myList.Columns[i];
         lastColumns[header.Text] = header;
      }
      myList.Columns.Clear();
      
      // Set even when item is null, so filter changes then rebuild nothing.
      lastNode = item;
      if(lastNode != null) {
        // Add Name column
        String colName = NAME_COLUMN;
        if (lastColumns.ContainsKey(colName)) { 
          myList.Columns.Add(lastColumns[colName] as ColumnHeader);
        } else {
          // New headers are 100 pixels wide and left-aligned for Name; metric headers are 40
          // pixels and right-aligned.
          myList.Columns.Add(colName, 100, HorizontalAlignment.Left);
        }
        // Add Metric columns
        MetricTreeModel treeModel = this.MetricRunModel.List.Model;
        for(int metricIndex = 0; metricIndex < treeModel.MetricCount; metricIndex++) {
          IMetric metric = treeModel.getMetric(metricIndex);
          String id = metric.getDescriptor().getId();
          if (lastColumns.ContainsKey(id)) { 
            myList.Columns.Add(lastColumns[id] as ColumnHeader);
          } else {
            myList.Columns.Add(id, 40, HorizontalAlignment.Right);
          }
        }
        if (isFilterPassed(item)) {
          myList.Items.Add(item.getListViewItem());
        }
        addSubNodes(item);
      }
      myList.EndUpdate();
    } // End initList

    /// <summary>
    /// Adds the direct children of item. With expand-all on, it recurses depth first, so each row
    /// is followed by its own descendants. Children of a filtered-out row are still visited.
    /// Example: with classes hidden and expand-all on, namespace rows are followed directly by
    /// their methods.
    /// </summary>
    private void addSubNodes(MetricTreeItem item) {
      for(int nodeIndex = 0; nodeIndex < item.Nodes.Count; nodeIndex++) {
        MetricTreeItem subItem = item.Nodes[nodeIndex] as MetricTreeItem;
        if (isFilterPassed(subItem)) {
          myList.Items.Add(subItem.getListViewItem());
        }
        if (isExpandAll) {
          addSubNodes(subItem);
        }
      }
    } // End addSubNodes
 
    /// <summary>
    /// PROJECT rows follow the namespace filter. Any type other than the four named ones is never
    /// shown.
    /// </summary>
    private bool isFilterPassed(MetricTreeItem item) {
      NodeType type = item.ElementType;
      if (type.Equals(NodeType.NAMESPACE) || type.Equals(NodeType.PROJECT)) {
        return isNamespace;
      } else if (type.Equals(NodeType.CLASS)) {
        return isClass;
      } else if (type.Equals(NodeType.METHOD)) {
        return isMethod;
      }
      return false;
    } // End isFilterPassed

    /// <summary>
    /// Clicking the sorted column again reverses the order; a new column starts with direction 1.
    /// Example: two clicks on column 2 give direction 1, then -1.
    /// </summary>
    private void myList_ColumnClick(object sender, ColumnClickEventArgs e) {
      int column = e.Column;
      if (sortColumn == column) {
        sortDirection = -sortDirection;
      } else {
        sortColumn = column;
        sortDirection = 1;
      }
      sortList();
    } // End myList_ColumnClick
    
    /// <summary>
    /// A new comparer is set on every call, so it always carries the current column and direction.
    /// </summary>
    private void sortList() {
      if (sortColumn >= 0) {
        myList.ListViewItemSorter = new MetricItemComparator(sortColumn, sortDirection);
        myList.Sort();
      }
    }

    /// <summary>
    /// Opens the subject of the selected tree node; any failure is only traced.
    /// </summary>
    private void myTree_DoubleClick(object sender, EventArgs e) {
      try {
        MetricTreeItem item = myTree.SelectedNode as MetricTreeItem;
        if(item != null && item.Subject != null) {
          Opener.Open(item.Subject);
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End myTree_DoubleClick

    /// <summary>
    /// Opens the subject of the first selected row.
    /// </summary>
    private void myList_DoubleClick(object sender, EventArgs e) {
      try {
        if (myList.SelectedItems.Count > 0) {
          ListViewItem witem = myList.SelectedItems[0];
          MetricTreeItem item = witem.Tag as MetricTreeItem;
          if(item.Subject != null) {
            Opener.Open(item.Subject);
          }
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End myList_DoubleClick

    /// <summary>
    /// Works only on metric columns. Example: contextColumn 3 opens the explanation for metric
    /// index 2, in the run's language.
    /// </summary>
    private void ShowDescription(object sender, EventArgs e) {
      try {
        if (contextColumn > 0 &&
            contextColumn <= this.MetricRunModel.List.Model.MetricCount) {
          IMetric metric = 
            this.MetricRunModel.List.Model.getMetric(contextColumn - 1);
           Opener.OpenExplanation(metric.getDescriptor(), RunModel.Language);
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End ShowDescription

    /// <summary>
    /// A MyVsStyleMenuItem opens the exact file part it carries; any other sender opens the whole
    /// subject of contextItem.
    /// </summary>
    private void OpenSource(object sender, EventArgs e) {
      try {
        if(sender is MyVsStyleMenuItem) {
          SciClassPart part = ((MyVsStyleMenuItem)sender).myPart;
          Opener.Open(part);
        } else {
          Opener.Open(contextItem.Subject);
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End OpenSource

    /// <summary>
    /// Writes the kiviat chart for contextItem to the temporary file and opens it only when
    /// CreateDocument reports success.
    /// </summary>
    private void ShowKiviat(object sender, EventArgs e) {
      try {
        if (tempKiviatFile == null) {
          tempKiviatFile = getTempFileName("mtskiviat");
        }
        KiviatChartSaver saver = new KiviatChartSaver(contextItem);
        if(saver.CreateDocument(tempKiviatFile, true)) {
          Opener.OpenDiagram(tempKiviatFile);
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End ShowKiviat

    /// <summary>
    /// Path.GetTempFileName creates an empty .tmp file and returns its path; the .tmp suffix is
    /// replaced, so "tmp12.tmp" becomes "tmp12.mtsbar". If that throws, the path falls back to
    /// graph.&lt;ext&gt; in the QA user application home folder.
    /// </summary>
    private String getTempFileName(String ext) {
      String result = null;
      try {
        result = Path.GetTempFileName();
        if (result.EndsWith(".tmp")) {
          result = result.Substring(0, result.LastIndexOf("."));
        }
        result = result + "." + ext;
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
        result = FolderGate.GetInstance().GetQAUserApplicationHome() +
          "\\graph." + ext;
      }
      return result;
    } // End getTempFileName
    
    /// <summary>
    /// True when at least one row now in the table has a non-negative value for the metric under
    /// contextColumn. Negative values count as missing.
    /// </summary>
    private bool isPosibleBar() {
      if (contextColumn > 0 &&
            contextColumn <= this.MetricRunModel.List.Model.MetricCount) {
        for (int i = 0; i < myList.Items.Count; i++ ) {
          ListViewItem witem = myList.Items[i];
          MetricTreeItem item = witem.Tag as MetricTreeItem;
          IMetricResult result =  item.getMetricResult(contextColumn - 1);
          if (result != null && result.getValue() >= 0) {
            return true;
          }
        }
      }
      return false;
    } //End isPosibleBar
    
    /// <summary>
    /// Collects the non-negative results of the metric under contextColumn for the rows in their
    /// current display order, so sorting the table also orders the bars. No chart is made when no
    /// row has a value.
    /// </summary>
    private void ShowBar(object sender, EventArgs e) {
      try {
        if (contextColumn > 0 &&
            contextColumn <= this.MetricRunModel.List.Model.MetricCount) {
          ArrayList vec = new ArrayList();
          for (int i = 0; i < myList.Items.Count; i++ ) {
            ListViewItem witem = myList.Items[i];
            MetricTreeItem item = witem.Tag as MetricTreeItem;
            IMetricResult result =  item.getMetricResult(contextColumn - 1);
            if (result != null && result.getValue() >= 0) {
              vec.Add(result);
            }
          }
          if (vec.Count == 0) {
            return;
          }
          IMetricResult[] results = vec.ToArray(typeof(IMetricResult)) as IMetricResult [];
          if (tempBarFile == null) {
            tempBarFile = getTempFileName("mtsbar");
          }
          BarChartSaver saver = new BarChartSaver(results);
          if(saver.CreateDocument(tempBarFile, true)) {
            Opener.OpenDiagram(tempBarFile);
          }
        }
      } catch (Exception ex) {
        if (Tracer.Debug && Tracer.MIN_LEVEL >= Tracer.ERROR) {
          Tracer.Trace(Tracer.ERROR, ex);
        }
      }
    } // End ShowBar

    /// <summary>
    /// Menu item that remembers the file part it should open, so one subject can offer one entry
    /// per containing file.
    /// </summary>
    private class MyVsStyleMenuItem : VsStyleMenuItem {
      public SciClassPart myPart;
      public MyVsStyleMenuItem(String name, EventHandler handler, 
          SciClassPart part) : base(name, handler) {
        myPart = part;
      } // End MyVsStyleMenuItem
    } // End MyVsStyleMenuItem

    /// <summary>
    /// contextItem is updated on any button. A single right-click rebuilds the menu this tree
    /// shares with the table. Open Source appears only for elements with a subject, and it is
    /// disabled for type 0, PROJECT and UNKNOWN.
    /// </summary>
    private void myTree_MouseDown(object sender, MouseEventArgs e) {
      bool enableOpen = true;
      contextItem = myTree.GetNodeAt(e.X, e.Y) as MetricTreeItem;
      if (contextItem != null) {
        if (contextItem.ElementType == 0 ||
            contextItem.ElementType == NodeType.PROJECT ||
            contextItem.ElementType == NodeType.UNKNOWN) {
          enableOpen = false;
        }
      }
      if (e.Button == MouseButtons.Right && e.Clicks == 1) {
        listContextMenu.MenuItems.Clear();
        if(contextItem != null) {
          if(contextItem.Subject != null) {
            VsStyleMenuItem item = 
              new VsStyleMenuItem(OPEN_SOURCE, new
                  EventHandler(OpenSource));
            item.Enabled = enableOpen;
            listContextMenu.MenuItems.Add(item);
          }
        }
      }
    } // End myTree_MouseDown

    /// <summary>
    /// Finds the column by adding column widths from the row's left edge until the total reaches
    /// the pointer. Example: widths 100, 40, 40 with the row at x 0 and the pointer at 120 give
    /// 100, then 140, so contextColumn is 1, which is metric index 0. A pointer past the last
    /// column leaves 0.
    /// </summary>
    private void myList_MouseDown(object sender, MouseEventArgs e) {
      ListViewItem item = myList.GetItemAt(e.X, e.Y);
      contextColumn = 0;
      
      if (item != null) {
        int i = 0;
        int x = item.Bounds.X;
        for(; i < myList.Columns.Count; i++) {
          x += myList.Columns[i].Width;
          if (x >= e.X) {
            contextColumn = i;
            break;
          }
        }
        
      }
      // The menu is rebuilt only on a single right-click.
      if (e.Button == MouseButtons.Right && e.Clicks == 1) {
        listContextMenu.MenuItems.Clear();
        if (item != null) {
          contextItem = item.Tag as MetricTreeItem;
          if(contextItem != null) {
            if(contextItem.Subject != null) {
              // Counts metrics with a value of at least 0 and an upper limit above 1. Open Source
              // and Kiviat entries are offered only when there is at least one.
              int size = 0;
              for (int i = 0; i < contextItem.MetricCount; i++) {
                IMetricResult result = contextItem.getMetricResult(i);
                if (result != null) {
                  int ul = result.getUpperLimit();
                  int val = result.getValue();
                  if (val >= 0 && ul > 1) {
                    size ++;
                  }
                }
              }
              if (size > 0) {
                VsStyleMenuItem item1 = null;
                if (contextItem.ElementType != 0 &&
                    contextItem.ElementType != NodeType.PROJECT &&
                    contextItem.ElementType != NodeType.UNKNOWN) {
                  // When getOpenAction returns null, a single entry opens the whole subject;
                  // otherwise each part gets its own entry, labelled with its file name.
                  SciClassPart[] openPart = 
                    Opener.getOpenAction(contextItem.Subject);
                  if(openPart == null) {
                    item1 = new VsStyleMenuItem(OPEN_SOURCE, new
                      EventHandler(OpenSource));
                    listContextMenu.MenuItems.Add(item1);
                  } else {
                    for (int i = 0; i < openPart.Length; i++) {
                      item1 = new MyVsStyleMenuItem(
                                            OPEN_SOURCE + " " +
                                            openPart[i].ContainingFile.Name,
                                            new
                                            EventHandler(OpenSource), openPart[i]);
                      listContextMenu.MenuItems.Add(item1);
                    }
                  }
                }
                item1 = new VsStyleMenuItem(KIVIAT_CHART, new 
                      EventHandler(ShowKiviat));
                listContextMenu.MenuItems.Add(item1);
              }
            }
            // The description and bar chart entries depend only on the click being in a metric
            // column, not on the count above.
            if (contextColumn > 0) {
              VsStyleMenuItem item1 = 
                  new VsStyleMenuItem(SHOW_DESCRIPTION, new
                  EventHandler(ShowDescription));
              listContextMenu.MenuItems.Add(item1);
              if (isPosibleBar()) {
                item1 = new VsStyleMenuItem(BAR_CHART, new
                    EventHandler(ShowBar));
                listContextMenu.MenuItems.Add(item1);
              }
            }
          }
        }
      }
    } // End myList_MouseDown
    /// <summary>
    /// Sets the tooltip for the table by resetting contextColumn to -1 and working it out again.
    /// The pointer counts as being on the header when a point 2 pixels lower falls inside the top
    /// visible row while the pointer itself is at or above that row's top edge.
    /// </summary>
    private void myList_MouseMove(object sender, MouseEventArgs e) {
      mouseX = e.X;
      mouseY = e.Y;
      if(myList.Equals(sender)) {
        ListViewItem firstItem = myList.TopItem;
        contextColumn = -1;
        bool onHeader = false;
        if(firstItem != null) {
          Rectangle itemRect = firstItem.Bounds;
          if(itemRect.Contains(mouseX, mouseY+2)) {
            if(mouseY <= firstItem.Bounds.Y) {
              onHeader = true;
              int i = 0;
              int x = firstItem.Bounds.X;
              for(; i < myList.Columns.Count; i++) {
                x += myList.Columns[i].Width;
                if (x >= mouseX) {
                  contextColumn = i;
                  break;
                }
              }
            }
          }
        }
        // Over a row's Name cell, contextColumn becomes 0 and firstItem becomes that row.
        if (!onHeader && firstItem != null && mouseX < myList.Columns[0].Width) {
          if ((firstItem = myList.GetItemAt(mouseX, mouseY)) != null) {
            contextColumn = 0;
          }
        }
        // Over a metric header, the tip is the metric's descriptor name.
        if (contextColumn > 0) {
          IMetric metric = 
            MetricRunModel.List.Model.getMetric(contextColumn - 1);
          String tip = metric.getDescriptor().getName();
          if (!tip.Equals(lastName)) {
            toolTip1.SetToolTip(myList, tip);
            lastName = tip;
          }
        } else if (contextColumn == 0) {
          String tip = firstItem.Text;
          Graphics g = myList.CreateGraphics();
          int txtWidth = (int)g.MeasureString(tip, firstItem.Font).Width;
          g.Dispose();
          int imgWidth = firstItem.ImageIndex < 0 ? 0 : 
            firstItem.ImageList.Images[firstItem.ImageIndex].Width;
          int fullWidth = txtWidth + imgWidth;
          if (!tip.Equals(lastName)) {
            if (myList.Columns[0].Width < fullWidth) {
              toolTip1.SetToolTip(myList, tip);
              lastName = tip;
            } else {
              toolTip1.RemoveAll();
              lastName = null;
            }
          }
        } else {
          toolTip1.RemoveAll();
          lastName = null;
        }
      }
    } // End myList_MouseMove
    /// <summary>
    /// Elements of all rows in their current display order; rows whose Tag is not a MetricTreeItem
    /// are skipped.
    /// </summary>
    internal ArrayList CurrentListView {
      get {
        ArrayList result = new ArrayList();
        for (int i = 0; i < myList.Items.Count; i++) {
          MetricTreeItem item = myList.Items[i].Tag as MetricTreeItem;
          if(item != null) {
            result.Add(item);
          }
        }
        return result;
      }
    } // End CurrentListView

    /// <summary>
    /// Elements of the selected rows; rows whose Tag is not a MetricTreeItem are skipped.
    /// </summary>
    internal ArrayList SelectedRows {
      get {
        ArrayList result = new ArrayList();
        for (int i = 0; i < myList.SelectedItems.Count; i++) {
          MetricTreeItem item = myList.SelectedItems[i].Tag as MetricTreeItem;
          if(item != null) {
            result.Add(item);
          }
        }
        return result;
      }
    } // End SelectedRows

     /// <summary>
     /// Help requested on the tree, the table or the control itself opens the same metrics results
     /// report topic.
     /// </summary>
     private void myTree_HelpRequested(object sender, 
                              System.Windows.Forms.HelpEventArgs hlpevent) {
         IIdeService helpService = ServiceProvider.Instance.GetService(
             typeof(IIdeService)) as IIdeService;
         helpService.ShowHelpTopicFromKeyword("Help.Metrics.ResultsReport");
     }
  } // End MetricViewTable
} // End Elrevia.Together.QAui.MetricView
