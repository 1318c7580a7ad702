/*
 * Lets the user pick a code scope and a set of audit checks, then runs the audit and shows its
 * results. The check list is a checkbox tree built from an AuditRegistryItem root (selectedEntity)
 * for the current language (stringPropertyMap), and the details pane follows the node that is
 * selected. The dialog works in two modes, chosen by whether a results grid (tsStr) is passed in.
 * Without a grid it builds a new analyzer, fills the scope combo and restores current.adt. With a
 * grid it reuses that grid's last run and locks the scope. On OK the Closing handler saves the
 * check set, runs AuditRun and sends the result either to a new pane or back to the grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.velbero.core;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.QAui.QADialog;
using Elrevia.Together.QAui.AuditView;

internal class AuditsDialog : System.Windows.Forms.Form
{
	private System.Windows.Forms.Panel pnl_Buttons;
	private System.Windows.Forms.Panel pnl_TreeAndProperties;
	private System.Windows.Forms.TreeView pluginTree;
	private System.Windows.Forms.Splitter splitter1;
	private System.Windows.Forms.Button btn_Help;
	private System.Windows.Forms.Button btn_Cancel;
	private System.Windows.Forms.Panel pnl_Properties;

	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Created by AnalyzerFactory on a fresh open or taken from the grid's run; loading, saving and
	/// running settings all go through it.
	/// </summary>
	IStaticAnalyzer analyzer = null;
	/// <summary>
	/// Root of the registry item tree that the checkbox tree mirrors; replaced by loadSettings
	/// whenever the language changes or defaults are restored.
	/// </summary>
	private AuditRegistryItem selectedEntity;
	private string selectedCodeScopeItem;
	private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Panel pnl_Description2;
	private System.Windows.Forms.Splitter splitter2;
	private System.Windows.Forms.RichTextBox txt_Description;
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
	private System.Windows.Forms.Button btn_Start;
	/// <summary>
	/// Entity list the audit runs on; in fresh mode it is replaced by the list for the chosen
	/// scope.
	/// </summary>
	private ArrayList entities;
	/// <summary>
	/// One ArrayList of entities per combo item, in the same order as cmbx_Scope.Items.
	/// </summary>
	private ArrayList scopeEntities;
	/// <summary>
	/// Holds the "$language" value of the scope's project, used to build registry items and to
	/// detect language changes.
	/// </summary>
	private string stringPropertyMap;
	/// <summary>
	/// The results grid this dialog was opened from, or null for a fresh audit; nearly every branch
	/// in the class tests it.
	/// </summary>
	private AuditGrid tsStr;
	/// <summary>
	/// While above zero, pluginTree_AfterCheck returns at once.
	/// </summary>
	private int _ignoreTreeEventsCount = 0;


	public AuditsDialog(AuditGrid table, ArrayList selection)
	{
		// Stored before allocateArrays, which reads it to label the selection scope and may then
		// replace it.
		entities = selection;
		tsStr = table;
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		// Must follow InitializeComponent, because it clears the combo items the designer added.
		// In fresh mode it also sets entities to the first scope, which getModelRootItem reads
		// next.
		allocateArrays();

		// With no grid, a fresh analyzer and the saved settings are used; otherwise the dialog
		// reuses the earlier run's analyzer, language and rule tree.
		if (tsStr == null)
		{
			stringPropertyMap = ((PropertyMap)getModelRootItem()).getPropertyValue("$language");
			// The analyzer is assigned before SelectedIndex is set, because setting the index
			// raises cmbx_Scope_SelectedIndexChanged. That handler compares the language with
			// stringPropertyMap, which already matches here, so it only focuses the tree.
			analyzer = new AnalyzerFactory().createAnalyzer();
			cmbx_Scope.SelectedIndex = 0;
			selectedCodeScopeItem = cmbx_Scope.Text;
			// Passing true makes loadSettings apply the saved current.adt on top of the registry
			// defaults before the tree is built.
			loadSettings(true);
		}
		else
		{
			entities = tsStr.CurrentRun().ModelSelection();
			stringPropertyMap = tsStr.CurrentRun().Language();
			analyzer = tsStr.CurrentRun().Analyzer();
			selectedEntity = tsStr.CurrentRun().Root();
			// populate is called directly because loadSettings would replace the run's root with a
			// new registry tree and lose its choices.
			populate();
		}

		// GetHeight returns the font's line spacing in pixels, which drives the item height worked
		// out below.
		float mscOptionHeight = pluginTree.Font.GetHeight();
		// Item height grows with font height: at 12 the increment is about 0.0 and the minimum
		// stays 18; at 24 it is about 1.0 and the minimum becomes 16 + 2 + 18 = 36.
		float incOptionIncrement = (float)(mscOptionHeight / 12.45 * 1.04 - 1.0);

		int minOptionHeight = 16 + 2 + (int)((incOptionIncrement * 18) + 0.01);
		// A small font gives a negative increment, so the minimum is clamped to 18 and the height
		// is never shrunk below the icon size.
		if (minOptionHeight < 16 + 2)
		{
			minOptionHeight = 16 + 2;
		}
		// The height is only raised, never lowered below what the designer set.
		if (pluginTree.ItemHeight < minOptionHeight)
		{
			pluginTree.ItemHeight = minOptionHeight;
		}
	}

	private string CurrentSettingsFile
	{
		get
		{
			// The same path is read when the dialog opens and written on OK, so both share one
			// settings file.
			return PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.QAUI_CONF) + @"\current.adt";
		}
	}

	private void allocateArrays()
	{
		cmbx_Scope.Items.Clear();
		if (tsStr == null)
		{
			scopeEntities = new ArrayList();
			if (this.entities.Count > 0)
			{
				Entity entity = (this.entities[0] as Entity);
				string name = "";
				if (entity != null)
				{
					// For two selected entities where the first has $name Foo, the label argument
					// becomes "(Foo,...)". If the first item is not an Entity, the argument stays
					// empty.
					name += "(" + entity.getPropertyValue("$name");
					if (this.entities.Count > 1)
					{
						name += ",...";
					}
					name += ")";
				}
				cmbx_Scope.Items.Add(ResourceStrings.GetTextWith1Arg("audit.scope.item.selection", name));
				// scopeEntities is kept parallel to cmbx_Scope.Items;
				// cmbx_Scope_SelectedIndexChanged looks up entities by the combo index.
				scopeEntities.Add(this.entities);
				cmbx_Scope.Items.Add(ResourceStrings.GetText("audit.scope.item.model"));

				ArrayList v = new ArrayList();
				// getModelRootItem still reads the original selection here, so the model scope is
				// that selection's enclosing project.
				v.Add(getModelRootItem());
				scopeEntities.Add(v);
			}
			else
			{
				Model model = ModelAccess.getInstance();
				EntityEnumeration children = model.childEntities();
				while (children.hasMoreElements())
				{
					Entity parent = children.next();
					// Projects brought in as library imports are not offered as scopes.
					if(parent.getPropertyValue("$libraryImport") == null)
					{
						// Only projects that pass QaAuditAction.IsCSharpEntity get a scope entry,
						// and each scope holds just that project entity.
						if(QaAuditAction.IsCSharpEntity(parent))
						{
							cmbx_Scope.Items.Add(ResourceStrings.GetTextWith1Arg("audit.scope.item.project", parent.getPropertyValue("$name")));
							ArrayList v = new ArrayList();
							v.Add(parent);
							scopeEntities.Add(v);
						}
					}
				}
			}

			// Index 0 of scopeEntities always matches cmbx_Scope item 0, so the first scope
			// becomes the active entity list. With no selection and no C# project outside library
			// imports, scopeEntities is empty and this indexing throws.
			this.entities = scopeEntities[0] as ArrayList;
			return;
		}
		// When reopened from a results grid, the scope is fixed to the earlier run's selection and
		// cannot be changed.
		cmbx_Scope.Items.Add(tsStr.CurrentRun().Selection());
		cmbx_Scope.Enabled = false;
		cmbx_Scope.SelectedIndex = 0;
		selectedCodeScopeItem = cmbx_Scope.Text;
	}

	/// <summary>
	/// Rebuilds the whole checkbox tree from selectedEntity's children. It restores expanded
	/// top-level groups and the selected node by matching node text. Inside BeginUpdate/EndUpdate
	/// the control repaints once rather than per node.
	/// </summary>
	private void populate()
	{
		Hashtable pEx = new Hashtable();
		int i;

		pluginTree.BeginUpdate();
		for (i=0;i<pluginTree.Nodes.Count;i++)
		{
			if (pluginTree.Nodes[i].IsExpanded)
			{
				// Expanded top-level groups are remembered by text, so the expansion survives the
				// rebuild only for groups whose text is unchanged.
				pEx[pluginTree.Nodes[i].Text] = "";
			}
		}
		// keep the selected node text
		string selNode = null;
		if (pluginTree.SelectedNode != null)
		{
			selNode = pluginTree.SelectedNode.Text;
		}

		// Expansion and selection were captured above, because clearing the tree discards both.
		pluginTree.Nodes.Clear();
		// Clearing and re-adding nodes fires AfterCheck; the guard stops those events from
		// cascading check changes while the tree is rebuilt.
		_ignoreTreeEventsCount = 1;

		for (int j = 0; j < selectedEntity.ChildCount(); j++)
		{
			AuditRegistryItem configGroup = selectedEntity.GetChild(j);
			MyTreeNode treeNode = new MyTreeNode(configGroup);
			pluginTree.Nodes.Add(treeNode);
			/* Add all the root group subgroups and elements recursive */
			addConfigurationGroup(treeNode,configGroup,selNode);
			if (pEx.ContainsKey(treeNode.Text))
			{
				treeNode.Expand();
			}
			if (treeNode.Text.Equals(selNode))
			{
				pluginTree.SelectedNode = treeNode;
			}
		}
		// The counter is reset to zero rather than decremented, so any leftover count from an
		// earlier error is cleared as well.
		_ignoreTreeEventsCount = 0;
		pluginTree.EndUpdate();

		pluginTree.Select();

	}

	/// <summary>
	/// Recursive depth-first build; each child's state comes from its registry item, and the
	/// parent's check state is then derived from its children.
	/// </summary>
	private void addConfigurationGroup(MyTreeNode nodeParent,
									AuditRegistryItem collection,string selNode)
	{
		for (int i = 0; i < collection.ChildCount(); i++)
		{
			/* Get the configuration subgroup */
			AuditRegistryItem configGroup = collection.GetChild(i);
			// Each item is refreshed before its node is built, so the node shows the item's
			// current enabled state, for example after settings were loaded.
			configGroup.Refresh();

			/* Create the subgroup tree node */
			MyTreeNode treeNode =new MyTreeNode(configGroup);
			nodeParent.Nodes.Add(treeNode);
			// A parent counts as selected if any child is selected; updateState then settles the
			// parent's final state after all children are added.
			nodeParent.select(nodeParent.isSelected() | treeNode.isSelected());
			/* Add all the group subgroups and elements recursive */
			addConfigurationGroup(treeNode,configGroup,selNode);
			if (treeNode.Text.Equals(selNode))
			{
				pluginTree.SelectedNode = treeNode;
			}
		}
		nodeParent.updateState();
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
		{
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
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuditsDialog));
		this.pnl_Buttons = new System.Windows.Forms.Panel();
		this.btn_Help = new System.Windows.Forms.Button();
		this.btn_Start = new System.Windows.Forms.Button();
		this.btn_Cancel = new System.Windows.Forms.Button();
		this.pnl_TreeAndProperties = new System.Windows.Forms.Panel();
		this.pnl_Properties = new System.Windows.Forms.Panel();
		this.splitter1 = new System.Windows.Forms.Splitter();
		this.pluginTree = new System.Windows.Forms.TreeView();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.txt_Description = new System.Windows.Forms.RichTextBox();
		this.panel1 = new System.Windows.Forms.Panel();
		this.pnl_Description2 = new System.Windows.Forms.Panel();
		this.splitter2 = new System.Windows.Forms.Splitter();
		this.toolBar1 = new System.Windows.Forms.ToolBar();
		this.btn_Load = new System.Windows.Forms.ToolBarButton();
		this.btn_Save = new System.Windows.Forms.ToolBarButton();
		this.separator = new System.Windows.Forms.ToolBarButton();
		this.btn_SelectAll = new System.Windows.Forms.ToolBarButton();
		this.btn_UnselectAll = new System.Windows.Forms.ToolBarButton();
		this.btn_SetDefault = new System.Windows.Forms.ToolBarButton();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.label_Scope = new System.Windows.Forms.Label();
		this.cmbx_Scope = new System.Windows.Forms.ComboBox();
		this.pnl_Buttons.SuspendLayout();
		this.pnl_TreeAndProperties.SuspendLayout();
		this.panel1.SuspendLayout();
		this.pnl_Description2.SuspendLayout();
		this.SuspendLayout();
		// 
		// pnl_Buttons
		// 
		this.pnl_Buttons.AccessibleDescription = resources.GetString("pnl_Buttons.AccessibleDescription");
		this.pnl_Buttons.AccessibleName = resources.GetString("pnl_Buttons.AccessibleName");
		this.pnl_Buttons.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnl_Buttons.Anchor")));
		this.pnl_Buttons.AutoScroll = ((bool)(resources.GetObject("pnl_Buttons.AutoScroll")));
		this.pnl_Buttons.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnl_Buttons.AutoScrollMargin")));
		this.pnl_Buttons.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnl_Buttons.AutoScrollMinSize")));
		this.pnl_Buttons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Buttons.BackgroundImage")));
		this.pnl_Buttons.Controls.Add(this.btn_Help);
		this.pnl_Buttons.Controls.Add(this.btn_Start);
		this.pnl_Buttons.Controls.Add(this.btn_Cancel);
		this.pnl_Buttons.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnl_Buttons.Dock")));
		this.pnl_Buttons.Enabled = ((bool)(resources.GetObject("pnl_Buttons.Enabled")));
		this.pnl_Buttons.Font = ((System.Drawing.Font)(resources.GetObject("pnl_Buttons.Font")));
		this.pnl_Buttons.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnl_Buttons.ImeMode")));
		this.pnl_Buttons.Location = ((System.Drawing.Point)(resources.GetObject("pnl_Buttons.Location")));
		this.pnl_Buttons.Name = "pnl_Buttons";
		this.pnl_Buttons.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnl_Buttons.RightToLeft")));
		this.pnl_Buttons.Size = ((System.Drawing.Size)(resources.GetObject("pnl_Buttons.Size")));
		this.pnl_Buttons.TabIndex = ((int)(resources.GetObject("pnl_Buttons.TabIndex")));
		this.pnl_Buttons.Text = resources.GetString("pnl_Buttons.Text");
		this.toolTip.SetToolTip(this.pnl_Buttons, resources.GetString("pnl_Buttons.ToolTip"));
		this.pnl_Buttons.Visible = ((bool)(resources.GetObject("pnl_Buttons.Visible")));
		// 
		// btn_Help
		// 
		this.btn_Help.AccessibleDescription = resources.GetString("btn_Help.AccessibleDescription");
		this.btn_Help.AccessibleName = resources.GetString("btn_Help.AccessibleName");
		this.btn_Help.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Help.Anchor")));
		this.btn_Help.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImage")));
		this.btn_Help.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Help.Dock")));
		this.btn_Help.Enabled = ((bool)(resources.GetObject("btn_Help.Enabled")));
		this.btn_Help.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Help.FlatStyle")));
		this.btn_Help.Font = ((System.Drawing.Font)(resources.GetObject("btn_Help.Font")));
		this.btn_Help.Image = ((System.Drawing.Image)(resources.GetObject("btn_Help.Image")));
		this.btn_Help.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Help.ImageAlign")));
		this.btn_Help.ImageIndex = ((int)(resources.GetObject("btn_Help.ImageIndex")));
		this.btn_Help.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Help.ImeMode")));
		this.btn_Help.Location = ((System.Drawing.Point)(resources.GetObject("btn_Help.Location")));
		this.btn_Help.Name = "btn_Help";
		this.btn_Help.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Help.RightToLeft")));
		this.btn_Help.Size = ((System.Drawing.Size)(resources.GetObject("btn_Help.Size")));
		this.btn_Help.TabIndex = ((int)(resources.GetObject("btn_Help.TabIndex")));
		this.btn_Help.Text = resources.GetString("btn_Help.Text");
		this.btn_Help.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Help.TextAlign")));
		this.toolTip.SetToolTip(this.btn_Help, resources.GetString("btn_Help.ToolTip"));
		this.btn_Help.Visible = ((bool)(resources.GetObject("btn_Help.Visible")));
		this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
		// 
		// btn_Start
		// 
		this.btn_Start.AccessibleDescription = resources.GetString("btn_Start.AccessibleDescription");
		this.btn_Start.AccessibleName = resources.GetString("btn_Start.AccessibleName");
		this.btn_Start.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Start.Anchor")));
		this.btn_Start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Start.BackgroundImage")));
		this.btn_Start.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btn_Start.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Start.Dock")));
		this.btn_Start.Enabled = ((bool)(resources.GetObject("btn_Start.Enabled")));
		this.btn_Start.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Start.FlatStyle")));
		this.btn_Start.Font = ((System.Drawing.Font)(resources.GetObject("btn_Start.Font")));
		this.btn_Start.Image = ((System.Drawing.Image)(resources.GetObject("btn_Start.Image")));
		this.btn_Start.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Start.ImageAlign")));
		this.btn_Start.ImageIndex = ((int)(resources.GetObject("btn_Start.ImageIndex")));
		this.btn_Start.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Start.ImeMode")));
		this.btn_Start.Location = ((System.Drawing.Point)(resources.GetObject("btn_Start.Location")));
		this.btn_Start.Name = "btn_Start";
		this.btn_Start.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Start.RightToLeft")));
		this.btn_Start.Size = ((System.Drawing.Size)(resources.GetObject("btn_Start.Size")));
		this.btn_Start.TabIndex = ((int)(resources.GetObject("btn_Start.TabIndex")));
		this.btn_Start.Text = resources.GetString("btn_Start.Text");
		this.btn_Start.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Start.TextAlign")));
		this.toolTip.SetToolTip(this.btn_Start, resources.GetString("btn_Start.ToolTip"));
		this.btn_Start.Visible = ((bool)(resources.GetObject("btn_Start.Visible")));
		// 
		// btn_Cancel
		// 
		this.btn_Cancel.AccessibleDescription = resources.GetString("btn_Cancel.AccessibleDescription");
		this.btn_Cancel.AccessibleName = resources.GetString("btn_Cancel.AccessibleName");
		this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btn_Cancel.Anchor")));
		this.btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
		this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btn_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btn_Cancel.Dock")));
		this.btn_Cancel.Enabled = ((bool)(resources.GetObject("btn_Cancel.Enabled")));
		this.btn_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btn_Cancel.FlatStyle")));
		this.btn_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("btn_Cancel.Font")));
		this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
		this.btn_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.ImageAlign")));
		this.btn_Cancel.ImageIndex = ((int)(resources.GetObject("btn_Cancel.ImageIndex")));
		this.btn_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btn_Cancel.ImeMode")));
		this.btn_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("btn_Cancel.Location")));
		this.btn_Cancel.Name = "btn_Cancel";
		this.btn_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btn_Cancel.RightToLeft")));
		this.btn_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("btn_Cancel.Size")));
		this.btn_Cancel.TabIndex = ((int)(resources.GetObject("btn_Cancel.TabIndex")));
		this.btn_Cancel.Text = resources.GetString("btn_Cancel.Text");
		this.btn_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btn_Cancel.TextAlign")));
		this.toolTip.SetToolTip(this.btn_Cancel, resources.GetString("btn_Cancel.ToolTip"));
		this.btn_Cancel.Visible = ((bool)(resources.GetObject("btn_Cancel.Visible")));
		// 
		// pnl_TreeAndProperties
		// 
		this.pnl_TreeAndProperties.AccessibleDescription = resources.GetString("pnl_TreeAndProperties.AccessibleDescription");
		this.pnl_TreeAndProperties.AccessibleName = resources.GetString("pnl_TreeAndProperties.AccessibleName");
		this.pnl_TreeAndProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnl_TreeAndProperties.Anchor")));
		this.pnl_TreeAndProperties.AutoScroll = ((bool)(resources.GetObject("pnl_TreeAndProperties.AutoScroll")));
		this.pnl_TreeAndProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnl_TreeAndProperties.AutoScrollMargin")));
		this.pnl_TreeAndProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnl_TreeAndProperties.AutoScrollMinSize")));
		this.pnl_TreeAndProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_TreeAndProperties.BackgroundImage")));
		this.pnl_TreeAndProperties.Controls.Add(this.pnl_Properties);
		this.pnl_TreeAndProperties.Controls.Add(this.splitter1);
		this.pnl_TreeAndProperties.Controls.Add(this.pluginTree);
		this.pnl_TreeAndProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnl_TreeAndProperties.Dock")));
		this.pnl_TreeAndProperties.Enabled = ((bool)(resources.GetObject("pnl_TreeAndProperties.Enabled")));
		this.pnl_TreeAndProperties.Font = ((System.Drawing.Font)(resources.GetObject("pnl_TreeAndProperties.Font")));
		this.pnl_TreeAndProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnl_TreeAndProperties.ImeMode")));
		this.pnl_TreeAndProperties.Location = ((System.Drawing.Point)(resources.GetObject("pnl_TreeAndProperties.Location")));
		this.pnl_TreeAndProperties.Name = "pnl_TreeAndProperties";
		this.pnl_TreeAndProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnl_TreeAndProperties.RightToLeft")));
		this.pnl_TreeAndProperties.Size = ((System.Drawing.Size)(resources.GetObject("pnl_TreeAndProperties.Size")));
		this.pnl_TreeAndProperties.TabIndex = ((int)(resources.GetObject("pnl_TreeAndProperties.TabIndex")));
		this.pnl_TreeAndProperties.Text = resources.GetString("pnl_TreeAndProperties.Text");
		this.toolTip.SetToolTip(this.pnl_TreeAndProperties, resources.GetString("pnl_TreeAndProperties.ToolTip"));
		this.pnl_TreeAndProperties.Visible = ((bool)(resources.GetObject("pnl_TreeAndProperties.Visible")));
		// 
		// pnl_Properties
		// 
		this.pnl_Properties.AccessibleDescription = resources.GetString("pnl_Properties.AccessibleDescription");
		this.pnl_Properties.AccessibleName = resources.GetString("pnl_Properties.AccessibleName");
		this.pnl_Properties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnl_Properties.Anchor")));
		this.pnl_Properties.AutoScroll = ((bool)(resources.GetObject("pnl_Properties.AutoScroll")));
		this.pnl_Properties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnl_Properties.AutoScrollMargin")));
		this.pnl_Properties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnl_Properties.AutoScrollMinSize")));
		this.pnl_Properties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Properties.BackgroundImage")));
		this.pnl_Properties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnl_Properties.Dock")));
		this.pnl_Properties.DockPadding.Left = 2;
		this.pnl_Properties.Enabled = ((bool)(resources.GetObject("pnl_Properties.Enabled")));
		this.pnl_Properties.Font = ((System.Drawing.Font)(resources.GetObject("pnl_Properties.Font")));
		this.pnl_Properties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnl_Properties.ImeMode")));
		this.pnl_Properties.Location = ((System.Drawing.Point)(resources.GetObject("pnl_Properties.Location")));
		this.pnl_Properties.Name = "pnl_Properties";
		this.pnl_Properties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnl_Properties.RightToLeft")));
		this.pnl_Properties.Size = ((System.Drawing.Size)(resources.GetObject("pnl_Properties.Size")));
		this.pnl_Properties.TabIndex = ((int)(resources.GetObject("pnl_Properties.TabIndex")));
		this.pnl_Properties.Text = resources.GetString("pnl_Properties.Text");
		this.toolTip.SetToolTip(this.pnl_Properties, resources.GetString("pnl_Properties.ToolTip"));
		this.pnl_Properties.Visible = ((bool)(resources.GetObject("pnl_Properties.Visible")));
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
		this.toolTip.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
		this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
		// 
		// pluginTree
		// 
		this.pluginTree.AccessibleDescription = resources.GetString("pluginTree.AccessibleDescription");
		this.pluginTree.AccessibleName = resources.GetString("pluginTree.AccessibleName");
		this.pluginTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pluginTree.Anchor")));
		this.pluginTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pluginTree.BackgroundImage")));
		this.pluginTree.CheckBoxes = true;
		this.pluginTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pluginTree.Dock")));
		this.pluginTree.Enabled = ((bool)(resources.GetObject("pluginTree.Enabled")));
		this.pluginTree.Font = ((System.Drawing.Font)(resources.GetObject("pluginTree.Font")));
		this.pluginTree.HideSelection = false;
		this.pluginTree.ImageIndex = ((int)(resources.GetObject("pluginTree.ImageIndex")));
		this.pluginTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pluginTree.ImeMode")));
		this.pluginTree.Indent = ((int)(resources.GetObject("pluginTree.Indent")));
		this.pluginTree.ItemHeight = ((int)(resources.GetObject("pluginTree.ItemHeight")));
		this.pluginTree.Location = ((System.Drawing.Point)(resources.GetObject("pluginTree.Location")));
		this.pluginTree.Name = "pluginTree";
		this.pluginTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pluginTree.RightToLeft")));
		this.pluginTree.SelectedImageIndex = ((int)(resources.GetObject("pluginTree.SelectedImageIndex")));
		this.pluginTree.Size = ((System.Drawing.Size)(resources.GetObject("pluginTree.Size")));
		this.pluginTree.TabIndex = ((int)(resources.GetObject("pluginTree.TabIndex")));
		this.pluginTree.Text = resources.GetString("pluginTree.Text");
		this.toolTip.SetToolTip(this.pluginTree, resources.GetString("pluginTree.ToolTip"));
		this.pluginTree.Visible = ((bool)(resources.GetObject("pluginTree.Visible")));
		this.pluginTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.pluginTree_AfterCheck);
		this.pluginTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_treeActionPerformed);
		// 
		// txt_Description
		// 
		this.txt_Description.AccessibleDescription = resources.GetString("txt_Description.AccessibleDescription");
		this.txt_Description.AccessibleName = resources.GetString("txt_Description.AccessibleName");
		this.txt_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txt_Description.Anchor")));
		this.txt_Description.AutoSize = ((bool)(resources.GetObject("txt_Description.AutoSize")));
		this.txt_Description.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txt_Description.BackgroundImage")));
		this.txt_Description.BulletIndent = ((int)(resources.GetObject("txt_Description.BulletIndent")));
		this.txt_Description.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txt_Description.Dock")));
		this.txt_Description.Enabled = ((bool)(resources.GetObject("txt_Description.Enabled")));
		this.txt_Description.Font = ((System.Drawing.Font)(resources.GetObject("txt_Description.Font")));
		this.txt_Description.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txt_Description.ImeMode")));
		this.txt_Description.Location = ((System.Drawing.Point)(resources.GetObject("txt_Description.Location")));
		this.txt_Description.MaxLength = ((int)(resources.GetObject("txt_Description.MaxLength")));
		this.txt_Description.Multiline = ((bool)(resources.GetObject("txt_Description.Multiline")));
		this.txt_Description.Name = "txt_Description";
		this.txt_Description.ReadOnly = true;
		this.txt_Description.RightMargin = ((int)(resources.GetObject("txt_Description.RightMargin")));
		this.txt_Description.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txt_Description.RightToLeft")));
		this.txt_Description.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("txt_Description.ScrollBars")));
		this.txt_Description.Size = ((System.Drawing.Size)(resources.GetObject("txt_Description.Size")));
		this.txt_Description.TabIndex = ((int)(resources.GetObject("txt_Description.TabIndex")));
		this.txt_Description.Text = resources.GetString("txt_Description.Text");
		this.toolTip.SetToolTip(this.txt_Description, resources.GetString("txt_Description.ToolTip"));
		this.txt_Description.Visible = ((bool)(resources.GetObject("txt_Description.Visible")));
		this.txt_Description.WordWrap = ((bool)(resources.GetObject("txt_Description.WordWrap")));
		this.txt_Description.ZoomFactor = ((float)(resources.GetObject("txt_Description.ZoomFactor")));
		// 
		// panel1
		// 
		this.panel1.AccessibleDescription = resources.GetString("centralPanel.AccessibleDescription");
		this.panel1.AccessibleName = resources.GetString("centralPanel.AccessibleName");
		this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("centralPanel.Anchor")));
		this.panel1.AutoScroll = ((bool)(resources.GetObject("centralPanel.AutoScroll")));
		this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("centralPanel.AutoScrollMargin")));
		this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("centralPanel.AutoScrollMinSize")));
		this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("centralPanel.BackgroundImage")));
		this.panel1.Controls.Add(this.pnl_Description2);
		this.panel1.Controls.Add(this.splitter2);
		this.panel1.Controls.Add(this.pnl_TreeAndProperties);
		this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("centralPanel.Dock")));
		this.panel1.Enabled = ((bool)(resources.GetObject("centralPanel.Enabled")));
		this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("centralPanel.Font")));
		this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("centralPanel.ImeMode")));
		this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("centralPanel.Location")));
		this.panel1.Name = "centralPanel";
		this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("centralPanel.RightToLeft")));
		this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("centralPanel.Size")));
		this.panel1.TabIndex = ((int)(resources.GetObject("centralPanel.TabIndex")));
		this.panel1.Text = resources.GetString("centralPanel.Text");
		this.toolTip.SetToolTip(this.panel1, resources.GetString("centralPanel.ToolTip"));
		this.panel1.Visible = ((bool)(resources.GetObject("centralPanel.Visible")));
		// 
		// pnl_Description2
		// 
		this.pnl_Description2.AccessibleDescription = resources.GetString("pnl_Description2.AccessibleDescription");
		this.pnl_Description2.AccessibleName = resources.GetString("pnl_Description2.AccessibleName");
		this.pnl_Description2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnl_Description2.Anchor")));
		this.pnl_Description2.AutoScroll = ((bool)(resources.GetObject("pnl_Description2.AutoScroll")));
		this.pnl_Description2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnl_Description2.AutoScrollMargin")));
		this.pnl_Description2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnl_Description2.AutoScrollMinSize")));
		this.pnl_Description2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Description2.BackgroundImage")));
		this.pnl_Description2.Controls.Add(this.txt_Description);
		this.pnl_Description2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnl_Description2.Dock")));
		this.pnl_Description2.Enabled = ((bool)(resources.GetObject("pnl_Description2.Enabled")));
		this.pnl_Description2.Font = ((System.Drawing.Font)(resources.GetObject("pnl_Description2.Font")));
		this.pnl_Description2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnl_Description2.ImeMode")));
		this.pnl_Description2.Location = ((System.Drawing.Point)(resources.GetObject("pnl_Description2.Location")));
		this.pnl_Description2.Name = "pnl_Description2";
		this.pnl_Description2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnl_Description2.RightToLeft")));
		this.pnl_Description2.Size = ((System.Drawing.Size)(resources.GetObject("pnl_Description2.Size")));
		this.pnl_Description2.TabIndex = ((int)(resources.GetObject("pnl_Description2.TabIndex")));
		this.pnl_Description2.Text = resources.GetString("pnl_Description2.Text");
		this.toolTip.SetToolTip(this.pnl_Description2, resources.GetString("pnl_Description2.ToolTip"));
		this.pnl_Description2.Visible = ((bool)(resources.GetObject("pnl_Description2.Visible")));
		// 
		// splitter2
		// 
		this.splitter2.AccessibleDescription = resources.GetString("splitter2.AccessibleDescription");
		this.splitter2.AccessibleName = resources.GetString("splitter2.AccessibleName");
		this.splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter2.Anchor")));
		this.splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter2.BackgroundImage")));
		this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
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
		this.toolTip.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip"));
		this.splitter2.Visible = ((bool)(resources.GetObject("splitter2.Visible")));
		// 
		// toolBar1
		// 
		this.toolBar1.AccessibleDescription = resources.GetString("toolBar1.AccessibleDescription");
		this.toolBar1.AccessibleName = resources.GetString("toolBar1.AccessibleName");
		this.toolBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toolBar1.Anchor")));
		this.toolBar1.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("toolBar1.Appearance")));
		this.toolBar1.AutoSize = ((bool)(resources.GetObject("toolBar1.AutoSize")));
		this.toolBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolBar1.BackgroundImage")));
		this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																				   this.btn_Load,
																				   this.btn_Save,
																				   this.separator,
																				   this.btn_SelectAll,
																				   this.btn_UnselectAll,
																				   this.btn_SetDefault});
		this.toolBar1.ButtonSize = ((System.Drawing.Size)(resources.GetObject("toolBar1.ButtonSize")));
		this.toolBar1.Divider = false;
		this.toolBar1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toolBar1.Dock")));
		this.toolBar1.DropDownArrows = ((bool)(resources.GetObject("toolBar1.DropDownArrows")));
		this.toolBar1.Enabled = ((bool)(resources.GetObject("toolBar1.Enabled")));
		this.toolBar1.Font = ((System.Drawing.Font)(resources.GetObject("toolBar1.Font")));
		this.toolBar1.ImageList = this.imageList1;
		this.toolBar1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolBar1.ImeMode")));
		this.toolBar1.Location = ((System.Drawing.Point)(resources.GetObject("toolBar1.Location")));
		this.toolBar1.Name = "toolBar1";
		this.toolBar1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolBar1.RightToLeft")));
		this.toolBar1.ShowToolTips = ((bool)(resources.GetObject("toolBar1.ShowToolTips")));
		this.toolBar1.Size = ((System.Drawing.Size)(resources.GetObject("toolBar1.Size")));
		this.toolBar1.TabIndex = ((int)(resources.GetObject("toolBar1.TabIndex")));
		this.toolBar1.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("toolBar1.TextAlign")));
		this.toolTip.SetToolTip(this.toolBar1, resources.GetString("toolBar1.ToolTip"));
		this.toolBar1.Visible = ((bool)(resources.GetObject("toolBar1.Visible")));
		this.toolBar1.Wrappable = ((bool)(resources.GetObject("toolBar1.Wrappable")));
		this.toolBar1.ButtonDropDown += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
		this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
		// 
		// btn_Load
		// 
		this.btn_Load.Enabled = ((bool)(resources.GetObject("btn_Load.Enabled")));
		this.btn_Load.ImageIndex = ((int)(resources.GetObject("btn_Load.ImageIndex")));
		this.btn_Load.Text = resources.GetString("btn_Load.Text");
		this.btn_Load.ToolTipText = resources.GetString("btn_Load.ToolTipText");
		this.btn_Load.Visible = ((bool)(resources.GetObject("btn_Load.Visible")));
		// 
		// btn_Save
		// 
		this.btn_Save.Enabled = ((bool)(resources.GetObject("btn_Save.Enabled")));
		this.btn_Save.ImageIndex = ((int)(resources.GetObject("btn_Save.ImageIndex")));
		this.btn_Save.Text = resources.GetString("btn_Save.Text");
		this.btn_Save.ToolTipText = resources.GetString("btn_Save.ToolTipText");
		this.btn_Save.Visible = ((bool)(resources.GetObject("btn_Save.Visible")));
		// 
		// separator
		// 
		this.separator.Enabled = ((bool)(resources.GetObject("separator.Enabled")));
		this.separator.ImageIndex = ((int)(resources.GetObject("separator.ImageIndex")));
		this.separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		this.separator.Text = resources.GetString("separator.Text");
		this.separator.ToolTipText = resources.GetString("separator.ToolTipText");
		this.separator.Visible = ((bool)(resources.GetObject("separator.Visible")));
		// 
		// btn_SelectAll
		// 
		this.btn_SelectAll.Enabled = ((bool)(resources.GetObject("btn_SelectAll.Enabled")));
		this.btn_SelectAll.ImageIndex = ((int)(resources.GetObject("btn_SelectAll.ImageIndex")));
		this.btn_SelectAll.Text = resources.GetString("btn_SelectAll.Text");
		this.btn_SelectAll.ToolTipText = resources.GetString("btn_SelectAll.ToolTipText");
		this.btn_SelectAll.Visible = ((bool)(resources.GetObject("btn_SelectAll.Visible")));
		// 
		// btn_UnselectAll
		// 
		this.btn_UnselectAll.Enabled = ((bool)(resources.GetObject("btn_UnselectAll.Enabled")));
		this.btn_UnselectAll.ImageIndex = ((int)(resources.GetObject("btn_UnselectAll.ImageIndex")));
		this.btn_UnselectAll.Text = resources.GetString("btn_UnselectAll.Text");
		this.btn_UnselectAll.ToolTipText = resources.GetString("btn_UnselectAll.ToolTipText");
		this.btn_UnselectAll.Visible = ((bool)(resources.GetObject("btn_UnselectAll.Visible")));
		// 
		// btn_SetDefault
		// 
		this.btn_SetDefault.Enabled = ((bool)(resources.GetObject("btn_SetDefault.Enabled")));
		this.btn_SetDefault.ImageIndex = ((int)(resources.GetObject("btn_SetDefault.ImageIndex")));
		this.btn_SetDefault.Text = resources.GetString("btn_SetDefault.Text");
		this.btn_SetDefault.ToolTipText = resources.GetString("btn_SetDefault.ToolTipText");
		this.btn_SetDefault.Visible = ((bool)(resources.GetObject("btn_SetDefault.Visible")));
		// 
		// imageList1
		// 
		this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
		this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// label_Scope
		// 
		this.label_Scope.AccessibleDescription = resources.GetString("label_Scope.AccessibleDescription");
		this.label_Scope.AccessibleName = resources.GetString("label_Scope.AccessibleName");
		this.label_Scope.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label_Scope.Anchor")));
		this.label_Scope.AutoSize = ((bool)(resources.GetObject("label_Scope.AutoSize")));
		this.label_Scope.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label_Scope.Dock")));
		this.label_Scope.Enabled = ((bool)(resources.GetObject("label_Scope.Enabled")));
		this.label_Scope.Font = ((System.Drawing.Font)(resources.GetObject("label_Scope.Font")));
		this.label_Scope.Image = ((System.Drawing.Image)(resources.GetObject("label_Scope.Image")));
		this.label_Scope.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Scope.ImageAlign")));
		this.label_Scope.ImageIndex = ((int)(resources.GetObject("label_Scope.ImageIndex")));
		this.label_Scope.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label_Scope.ImeMode")));
		this.label_Scope.Location = ((System.Drawing.Point)(resources.GetObject("label_Scope.Location")));
		this.label_Scope.Name = "label_Scope";
		this.label_Scope.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label_Scope.RightToLeft")));
		this.label_Scope.Size = ((System.Drawing.Size)(resources.GetObject("label_Scope.Size")));
		this.label_Scope.TabIndex = ((int)(resources.GetObject("label_Scope.TabIndex")));
		this.label_Scope.Text = resources.GetString("label_Scope.Text");
		this.label_Scope.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label_Scope.TextAlign")));
		this.toolTip.SetToolTip(this.label_Scope, resources.GetString("label_Scope.ToolTip"));
		this.label_Scope.Visible = ((bool)(resources.GetObject("label_Scope.Visible")));
		// 
		// cmbx_Scope
		// 
		this.cmbx_Scope.AccessibleDescription = resources.GetString("cmbx_Scope.AccessibleDescription");
		this.cmbx_Scope.AccessibleName = resources.GetString("cmbx_Scope.AccessibleName");
		this.cmbx_Scope.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbx_Scope.Anchor")));
		this.cmbx_Scope.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbx_Scope.BackgroundImage")));
		this.cmbx_Scope.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbx_Scope.Dock")));
		this.cmbx_Scope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbx_Scope.Enabled = ((bool)(resources.GetObject("cmbx_Scope.Enabled")));
		this.cmbx_Scope.Font = ((System.Drawing.Font)(resources.GetObject("cmbx_Scope.Font")));
		this.cmbx_Scope.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbx_Scope.ImeMode")));
		this.cmbx_Scope.IntegralHeight = ((bool)(resources.GetObject("cmbx_Scope.IntegralHeight")));
		this.cmbx_Scope.ItemHeight = ((int)(resources.GetObject("cmbx_Scope.ItemHeight")));
		this.cmbx_Scope.Items.AddRange(new object[] {
														resources.GetString("cmbx_Scope.Items"),
														resources.GetString("cmbx_Scope.Items1")});
		this.cmbx_Scope.Location = ((System.Drawing.Point)(resources.GetObject("cmbx_Scope.Location")));
		this.cmbx_Scope.MaxDropDownItems = ((int)(resources.GetObject("cmbx_Scope.MaxDropDownItems")));
		this.cmbx_Scope.MaxLength = ((int)(resources.GetObject("cmbx_Scope.MaxLength")));
		this.cmbx_Scope.Name = "cmbx_Scope";
		this.cmbx_Scope.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbx_Scope.RightToLeft")));
		this.cmbx_Scope.Size = ((System.Drawing.Size)(resources.GetObject("cmbx_Scope.Size")));
		this.cmbx_Scope.TabIndex = ((int)(resources.GetObject("cmbx_Scope.TabIndex")));
		this.cmbx_Scope.Text = resources.GetString("cmbx_Scope.Text");
		this.toolTip.SetToolTip(this.cmbx_Scope, resources.GetString("cmbx_Scope.ToolTip"));
		this.cmbx_Scope.Visible = ((bool)(resources.GetObject("cmbx_Scope.Visible")));
		this.cmbx_Scope.SelectedIndexChanged += new System.EventHandler(this.cmbx_Scope_SelectedIndexChanged);
		// 
		// AuditsDialog
		// 
		this.AcceptButton = this.btn_Start;
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.CancelButton = this.btn_Cancel;
		this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
		this.Controls.Add(this.cmbx_Scope);
		this.Controls.Add(this.label_Scope);
		this.Controls.Add(this.toolBar1);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.pnl_Buttons);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.MaximizeBox = false;
		this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
		this.MinimizeBox = false;
		this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
		this.Name = "AuditsDialog";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.ShowInTaskbar = false;
		this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
		this.Text = resources.GetString("$this.Text");
		this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
		this.Closing += new System.ComponentModel.CancelEventHandler(this.dialog_done);
		this.pnl_Buttons.ResumeLayout(false);
		this.pnl_TreeAndProperties.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.pnl_Description2.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion

	/// <summary>
	/// AfterSelect handler that rebuilds the lower-right details pane and the description for the
	/// node's registry item; pluginTree_AfterCheck also calls it directly.
	/// </summary>
	private void tree_treeActionPerformed(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		AuditRegistryItem selectedOb = null;
		if (e != null)
		{
			selectedOb = e.Node.Tag as AuditRegistryItem;
		}
		// The old panel is removed first, so the pane never holds two detail panels.
		pnl_Properties.Controls.Clear();
		if (selectedOb != null && selectedOb.Parameters() != null)
		{
			AuditDetailsPanelFactory pt = new AuditDetailsPanelFactory(selectedOb.Parameters());
			Control table12 = pt.getComponent();
			if (table12 != null)
			{
				table12.Dock = DockStyle.Fill;
				pnl_Properties.Controls.Add(table12);
			}
			if (selectedOb.Source() != null && selectedOb.Source() is IAnalyzerDescriptor)
			{
				// The description is set as RTF from AnalyzerDocs only for analyzer descriptor
				// sources; any other source clears the text.
				txt_Description.Rtf = AnalyzerDocs.GetAnalyzerDocText((IAnalyzerDescriptor)selectedOb.Source());
			}
			else
			{
				txt_Description.Text = "";
			}
		}
		else
		{
			// A node without parameters still gets the factory's panel built from null, so the
			// pane is never left showing the previous node's parameters.
			AuditDetailsPanelFactory pt = new AuditDetailsPanelFactory(null);
			Control table12 = pt.getComponent();
			if (table12 != null)
			{
				table12.Dock = DockStyle.Fill;
				pnl_Properties.Controls.Add(table12);
			}
			txt_Description.Text = "";
		}
	}

	private void pluginTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		// Handlers below set Checked on other nodes, which raises AfterCheck again; the counter
		// stops that recursion.
		if (_ignoreTreeEventsCount > 0)
		{
			return;
		}
		pluginTree.BeginUpdate();
		_ignoreTreeEventsCount ++;
		// The cast assumes every node in the tree is a MyTreeNode, which populate and
		// addConfigurationGroup ensure.
		MyTreeNode changedNode = e.Node as MyTreeNode;
		changedNode.selectUnselectAllChildren();
		bool selected = changedNode.isSelected();
		System.Windows.Forms.TreeNodeCollection children = changedNode.Nodes;
		int j;
		MyTreeNode childNode;

		// Each direct child takes the changed node's state and passes it on to its own subtree.
		if (children != null)
		{
			for (j=0;j<children.Count;j++)
			{
				childNode = children[j] as MyTreeNode;
				childNode.select(selected);
				childNode.selectUnselectAllChildren();
			}
		}
		// parent update
		changedNode.updateState();
		MyTreeNode parentNode = changedNode.Parent as MyTreeNode;
		// Only the direct parent is recomputed here, not ancestors further up.
		if (parentNode != null)
		{
			parentNode.updateState();
		}
		_ignoreTreeEventsCount --;
		pluginTree.EndUpdate();
		// The details pane is refreshed only when the node being checked is also the selected one,
		// so its parameters stay in step.
		if (((object)e.Node).Equals(pluginTree.SelectedNode))
		{
			tree_treeActionPerformed(sender, e);
		}
	}

	private void loadSettings(bool refresh)
	{
		// Builds a fresh root from the analyzer's first code inspector registry and the current
		// language. With no inspectors, selectedEntity keeps its previous value.
		ICodeInspectorDescriptor[] descriptors = analyzer.getCodeInspectors();
		ICodeInspectorDescriptor desc;
		// Only the first code inspector's registry is used; the loop always breaks after one pass.
		for(int k = 0;k < descriptors.Length; k++)
		{
			desc = descriptors[k];
			IAnalyzerRegistry registry = desc.getRegistry();

			selectedEntity = new AuditRegistryItem(null, registry, stringPropertyMap);

			break;
		}
		// The stored current.adt is applied only on first open; a language change or a reset to
		// defaults rebuilds the tree from registry defaults.
		if (refresh)
		{
			string filename = CurrentSettingsFile;
			if (System.IO.File.Exists(filename))
			{
				try
				{
					// The full check list (false keeps disabled checks too) is passed, so the
					// saved file can set the state of every check.
					analyzer.loadSettings(new java.io.File(filename), new AuditSettingsBuilder(selectedEntity, false).getConfiguration());
				}
				catch (java.lang.Exception)
				{
					// A load failure is reported in the IDE output and the default tree is still
					// shown.
					IdeCoreAccess.IdeOutput.Add(ResourceStrings.GetTextWith1Arg("audit.load.set.error", filename));
				}
			}
		}
		populate();
	}


	/// <summary>
	/// Returns the project entity for the first entry of entities, or null when entities is null,
	/// empty or starts with a non-Entity.
	/// </summary>
	private Entity getModelRootItem()
	{
		if (entities != null && entities.Count > 0)
		{
			Entity entity = entities[0] as Entity;
			if (entity != null)
			{
				// A project entity is used as it stands; any other entity is mapped to its
				// enclosing project.
				if ("Project".Equals(entity.getUniqueName().getMetaclass()))
				{
					return entity;
				}
				else
				{
					return ModelSearchHelper.FindParentByMetaclass(entity,"Project",true);
				}
			}
		}
		return null;
	}

	
	/// <summary>
	/// Closing handler. Cancel is cleared first so that only the no-rules branch below can keep the
	/// dialog open.
	/// </summary>
	private void dialog_done(object sender, System.ComponentModel.CancelEventArgs e)
	{
		e.Cancel = false;
		// Cancel and other results close the dialog without running or saving anything.
		if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
		{
			return;	
		}

		// true keeps only enabled checks; this list decides both whether anything is ticked and
		// what the run executes.
		AuditSettingsBuilder selectederConfiguration = new AuditSettingsBuilder(selectedEntity, true);
		java.util.List selectedRules = selectederConfiguration.getConfiguration();
		string title, msg;
		// With no rules ticked the close is cancelled, so the dialog stays open.
		if (selectedRules.size() == 0)
		{
			title = ResourceStrings.GetText("audit.run.message.start");
			msg = ResourceStrings.GetText("audit.run.message.confirm");
			MessageBox.Show(this, title, msg, MessageBoxButtons.OK, MessageBoxIcon.Question);
			e.Cancel = true;
			return;
		}
		// The rule set is saved as current.adt before the run, so the next dialog opens with the
		// same choices; a save failure does not stop the run.
		string filename = CurrentSettingsFile;
		try
		{
			// Saved with every check (false), so unticked checks are written too and come back
			// unticked next time.
			analyzer.saveSettings(new java.io.File(filename), new AuditSettingsBuilder(selectedEntity,false).getConfiguration());
		}
		catch (java.lang.Exception)
		{
			IdeCoreAccess.IdeOutput.Add(ResourceStrings.GetTextWith1Arg("audit.save.set.error", filename));
		}
		AuditLogListener codeInspector = selectederConfiguration.getLogListener();
		// The run receives the scope label, entities and language picked in this dialog, along
		// with the log listener created by the enabled-checks builder.
		AuditRun controller = new AuditRun(analyzer, codeInspector, selectedEntity, entities, selectedCodeScopeItem, stringPropertyMap);
		controller.Run(selectederConfiguration.getConfiguration());
		// A new results pane is opened for a fresh audit; a rerun from a grid shows its result in
		// that grid.
		if (tsStr == null)
		{
			//Open new table
			AuditTable t = new AuditTable(controller);
			MessagePaneManager.Instance.AddPane(t, PluginHolder.GetInstance().GetResultsPaneType());

		}
		else
		{
			tsStr.ShowRun(controller);
		}
	}


	/// <summary>
	/// Wired to both ButtonClick and ButtonDropDown. Buttons are matched by reference, and the
	/// separator matches no branch, so clicking it does nothing.
	/// </summary>
	private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
	{
		if (btn_Load.Equals(e.Button))
		{
			btn_Load_ActionPerformed();
		}
		else if (btn_Save.Equals(e.Button))
		{
			btn_Save_ActionPerformed();
		}
		else if (btn_SelectAll.Equals(e.Button))
		{
			btn_SelectAll_ActionPerformed();
		}
		else if (btn_UnselectAll.Equals(e.Button))
		{
			btn_UnselectAll_ActionPerformed();
		}
		else if (btn_SetDefault.Equals(e.Button))
		{
			btn_SetDefault_ActionPerformed();
		}
	}

	private void cmbx_Scope_SelectedIndexChanged(object sender, EventArgs e)
	{
		// With a grid the combo is disabled, so scope changes are ignored.
		if (tsStr == null)
		{
			selectedCodeScopeItem = cmbx_Scope.Text;
			// The combo index is also the index into scopeEntities, because allocateArrays filled
			// both lists in the same order.
			entities = scopeEntities[cmbx_Scope.SelectedIndex] as ArrayList;
			string str = ((PropertyMap)getModelRootItem()).getPropertyValue("$language");
			// The rule tree depends on the project language, so it is rebuilt only when the newly
			// chosen scope changes the language.
			if (!str.Equals(stringPropertyMap) && analyzer != null)
			{
				stringPropertyMap = str;
				// false rebuilds the tree for the new language from registry defaults and skips
				// current.adt.
				loadSettings(false);
			}
			else
			{
				pluginTree.Select();
			}
		}
	}

	private void btn_Load_ActionPerformed()
	{
		OpenFileDialog dialog = new OpenFileDialog();
		dialog.CheckFileExists = true;
		dialog.RestoreDirectory = true;
		dialog.Filter = ResourceStrings.GetText("audit.set.extension");
		// FilterIndex is one-based, so the third entry of the resource filter string is
		// preselected.
		dialog.FilterIndex = 3;
		dialog.Title = ResourceStrings.GetText("audit.load.set.title");
		if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
		{
			try
			{
				analyzer.loadSettings(new java.io.File(dialog.FileName), new AuditSettingsBuilder(selectedEntity, false).getConfiguration());
				// The tree is rebuilt only after a successful load, because populate refreshes
				// each registry item and redraws the loaded states. On failure the tree is left as
				// it was.
				populate();
			}
			catch (java.lang.Exception)
			{
				IdeCoreAccess.IdeOutput.Add(ResourceStrings.GetTextWith1Arg("audit.load.set.error", dialog.FileName));
			}
		}
	}

	private void btn_Save_ActionPerformed()
	{
		SaveFileDialog dialog = new SaveFileDialog();
		// The target may be a new file, so an existing file is not required.
		dialog.CheckFileExists = false;
		dialog.RestoreDirectory = true;
		dialog.Filter = ResourceStrings.GetText("audit.set.extension");
		dialog.FilterIndex = 3;
		dialog.Title = ResourceStrings.GetText("audit.save.set.title");
		if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
		{
			// Any existing file is copied aside and deleted before saving, so the analyzer writes
			// into a new file; the copy is put back if the save fails.
			string backup = null;
			if (System.IO.File.Exists(dialog.FileName))
			{
				backup = System.IO.Path.GetTempFileName();
				System.IO.File.Copy(dialog.FileName, backup, true);
				System.IO.File.Delete(dialog.FileName);
			}
			try
			{
				analyzer.saveSettings(new java.io.File(dialog.FileName), new AuditSettingsBuilder(selectedEntity, false).getConfiguration());
			}
			catch (java.lang.Exception)
			{
				if (backup != null)
				{
					System.IO.File.Copy(backup, dialog.FileName, true);
				}
				IdeCoreAccess.IdeOutput.Add(ResourceStrings.GetTextWith1Arg("audit.save.set.error", dialog.FileName));
			}
			// The temporary copy is deleted whether or not the save succeeded.
			if (backup != null)
			{
				System.IO.File.Delete(backup);
			}
		}
		// Focus goes back to the tree even when the file dialog was cancelled.
		pluginTree.Select();
	}

	private void btn_SelectAll_ActionPerformed()
	{

		// Only top-level nodes are set here; select and updateState on MyTreeNode are relied on to
		// carry the state to descendants.
		for (int i = 0; i < pluginTree.Nodes.Count; i++)
		{
			
			MyTreeNode child = pluginTree.Nodes[i] as MyTreeNode;
			child.select(true);
			child.updateState();
		}

		pluginTree.Select();
	}

	private void btn_UnselectAll_ActionPerformed()
	{
		for (int i = 0; i < pluginTree.Nodes.Count; i++)
		{				
			MyTreeNode child = pluginTree.Nodes[i] as MyTreeNode;
			// Mirrors btn_SelectAll_ActionPerformed with false. No AfterCheck guard is set, so any
			// Checked changes made here still go through pluginTree_AfterCheck.
			child.select(false);
			child.updateState();
		}
		pluginTree.Select();
	}

	private void btn_SetDefault_ActionPerformed()
	{
		// Rebuilds the tree from registry defaults without reading current.adt.
		loadSettings(false);
	}

	private void btn_Help_Click(object sender, System.EventArgs e)
	{
		// The IDE service is looked up on each click and asked for the help topic with the fixed
		// keyword.
		IIdeService ide = ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService;
		ide.ShowHelpTopicFromKeyword("Help.Topic.AuditsDialog");
	}
}
