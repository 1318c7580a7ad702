/*
 * Hosts three tree views, a tool bar and one shared context menu, and turns user actions into
 * commands run against a fresh PaneContext. Each time the menu pops up, ContextMenuBuilder
 * rebuilds its items from that context, and menu clicks and tool bar clicks execute the chosen
 * command the same way. A refresh timer, started at the end of InitializeComponent, keeps the ID
 * toggle in step with its command and forces a repaint when the pane moves on screen. Selecting a
 * model element fills the middle tree with that element's requirements. RefreshNodeVisitor walks
 * tree nodes and refreshes the text of requirement nodes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using CaliberRmTgNet;

internal partial class RequirementPane: System.Windows.Forms.UserControl
{
	private RequirementTreeView m_RequirementTreeView;
	private System.Windows.Forms.Splitter splitter2;
	private RequirementElementsTree m_RequirementTableView;
	private System.Windows.Forms.Splitter splitter1;
	private SelectedElementsTree m_ModelTreeView;
	private System.Windows.Forms.ToolBar m_MainToolBar;
	private CommandToolBarButton m_StateButton;
	private System.Windows.Forms.ToolBarButton m_FilterDropDown;
	private System.Windows.Forms.ContextMenu m_ContextMenu;
	private System.ComponentModel.IContainer m_Components;
	private CommandToolBarButton m_IDButton;
	private System.Windows.Forms.Timer m_RefreshTimer;
	/// <summary>
	/// Built once in the constructor, so projects, baselines and filters are read only then; any
	/// added later do not appear in the menu.
	/// </summary>
	private ContextMenuBuilder m_CmdFactory;

	public RequirementPane()
	{
		// The builder is created before the controls so menu commands exist when the designer code
		// runs.
		m_CmdFactory=new ContextMenuBuilder(this);
		// Required by the Windows Form Designer
		this.InitializeComponent();

		// image lists for: tree views, context menu, main tool bar
		m_ModelTreeView.ImageList = ElementImageProvider.GetInstance().Images;
		m_RequirementTableView.ImageList = ElementImageProvider.GetInstance().Images;
		m_RequirementTreeView.ImageList = ElementImageProvider.GetInstance().Images;
		// All three trees and the filter drop-down share one menu, which is why the popup handler
		// rebuilds it for whichever control opened it.
		m_ModelTreeView.ContextMenu = m_ContextMenu;
		m_RequirementTableView.ContextMenu = m_ContextMenu;
		m_RequirementTreeView.ContextMenu = m_ContextMenu;
		m_FilterDropDown.DropDownMenu = m_ContextMenu;
		// context menu events:
		m_ContextMenu.Popup += new System.EventHandler(this.OnContextMenuPopup);
		// Image indexes point into the shared element image list.
		m_StateButton.ImageIndex = 10;
		m_FilterDropDown.ImageIndex = 1;
		m_IDButton.ImageIndex = 15;
		this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
	}

	/// <summary>
	/// Starts at (0,0), so the first tick forces a repaint unless the pane's screen point is the
	/// origin.
	/// </summary>
	System.Drawing.Point m_WinLocation = new System.Drawing.Point();

	/// <summary>
	/// After this, the ID button is no longer synced and moves no longer trigger a repaint.
	/// </summary>
	public void StopTimer()
	{
		m_RefreshTimer.Stop();
	}


	public void SetLogoutCommand(IExecutableAction command)
	{
		m_StateButton.SetCommand( command );
	}

	/// <summary>
	/// Missing config entries default to empty names, which are passed to the cache as they are.
	/// </summary>
	public void LoadLastSelection()
	{
		CaliberRmTgNet.Config config=CaliberRmTgNet.Config.GetInstance();
		string projectName=config.GetProperty("LastProjectName", "");
		string baselineName=config.GetProperty("LastBaselineName", "");
		CaliberClient.GetInstance().CacheRequirementPair(projectName, baselineName);
		m_RequirementTableView.Clear();
		m_ModelTreeView.Refresh(true);
		m_RequirementTreeView.Reload();
		this.UpdatePane();
	}

	/// <summary>
	/// The table is cleared first because its content belongs to the model selection being
	/// refreshed.
	/// </summary>
	private void RefreshViews()
	{
		m_RequirementTableView.Clear();
		m_ModelTreeView.Refresh(true);
		m_RequirementTreeView.Reload();
	}

	private void ReloadViews()
	{
		m_RequirementTableView.Clear();
		m_ModelTreeView.Refresh(true);
		m_RequirementTreeView.Reload();
	}

	// context menu events:

	private void OnContextMenuPopup(object sender, System.EventArgs e)
	{
		CommandContext context=this.CreateContext();
		// Opening the menu from the tool bar switches the context so tool bar commands apply.
		if (Object.ReferenceEquals(m_ContextMenu.SourceControl, m_MainToolBar))
			context.Type=ContextType.ToolBar;
		try
		{
			m_CmdFactory.BuildMenu(m_ContextMenu, context, new System.EventHandler(this.OnMenuItemClick));
		}
		catch (Exception ex)
		{
			ErrorLogger.ShowError(this, ex.Message, ex);
			// On failure the menu is emptied so a half-built menu is not shown.
			m_ContextMenu.MenuItems.Clear();
		}
	}

	// repaint the tree views
	private void OnSizeChanged(object sender, System.EventArgs e)
	{
		ControlRefresher.ForceRepaint(this.GetSelectedElemsTree());
		ControlRefresher.ForceRepaint(this.GetSelectedReqsTree());
		// This getter returns the requirement tree, which is repainted with the other views.
		ControlRefresher.ForceRepaint(this.CreateTraceCommand());
	}

	// menu item was selected
	private void OnMenuItemClick(object sender, System.EventArgs e)
	{
		CommandContext context=this.CreateContext();
		CommandMenuItem item=sender as CommandMenuItem;
		// Only CommandMenuItem senders are expected; other senders give a null and throw.
		item.Execute(context);
	}

	/// <summary>
	/// A new context per call, so each command sees the pane's state at the moment it runs.
	/// </summary>
	private CommandContext CreateContext()
	{
		CommandContext context=new PaneContext(this);
		return context;
	}

	// state button was chosen
	private void OnStateButtonClick(object sender, System.EventArgs e)
	{
		CommandMenuItem item=sender as CommandMenuItem;
		item.Execute(this.CreateContext());
	}

	/// <summary>
	/// Controls are added with the Fill tree first and the tool bar last, because WinForms docks
	/// the last-added control first: the tool bar takes the top, then the model tree, splitter and
	/// table stack from the left, and the requirement tree fills the rest.
	/// </summary>
	private void InitializeComponent()
	{
		m_Components  = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RequirementPane));
		m_RequirementTreeView = new RequirementTreeView();
		this.splitter2 = new System.Windows.Forms.Splitter();
		m_RequirementTableView = new RequirementElementsTree();
		this.splitter1 = new System.Windows.Forms.Splitter();
		m_ModelTreeView = new SelectedElementsTree();
		m_MainToolBar = new System.Windows.Forms.ToolBar();
		m_StateButton = new CommandToolBarButton(null);
		m_FilterDropDown = new System.Windows.Forms.ToolBarButton();
		m_ContextMenu = new System.Windows.Forms.ContextMenu();
		m_IDButton = new CommandToolBarButton(
			new ShowReqIdsCommand(
			StringResources.Instance().GetString("show_req_ids_command_title"),
			this ));
		this.SuspendLayout();
		// 
		// m_RequirementTreeView
		// 
		m_RequirementTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
		m_RequirementTreeView.HideSelection = false;
		m_RequirementTreeView.ImageIndex = -1;
		m_RequirementTreeView.Location = new System.Drawing.Point(374, 28);
		m_RequirementTreeView.Name = "allReqs";
		m_RequirementTreeView.SelectedImageIndex = -1;
		m_RequirementTreeView.ShowRootLines = false;
		m_RequirementTreeView.Size = new System.Drawing.Size(226, 188);
		m_RequirementTreeView.TabIndex = 11;
		// 
		// splitter2
		// 
		this.splitter2.Location = new System.Drawing.Point(371, 28);
		this.splitter2.Name = "splitter2";
		this.splitter2.Size = new System.Drawing.Size(3, 188);
		this.splitter2.TabIndex = 10;
		this.splitter2.TabStop = false;
		// 
		// m_RequirementTableView
		// 
		m_RequirementTableView.Dock = System.Windows.Forms.DockStyle.Left;
		m_RequirementTableView.HideSelection = false;
		m_RequirementTableView.ImageIndex = -1;
		m_RequirementTableView.Location = new System.Drawing.Point(187, 28);
		m_RequirementTableView.Name = "selectedReqs";
		m_RequirementTableView.SelectedImageIndex = -1;
		m_RequirementTableView.ShowRootLines = false;
		m_RequirementTableView.Size = new System.Drawing.Size(184, 188);
		m_RequirementTableView.TabIndex = 9;
		// 
		// splitter1
		// 
		this.splitter1.Location = new System.Drawing.Point(184, 28);
		this.splitter1.Name = "splitter1";
		this.splitter1.Size = new System.Drawing.Size(3, 188);
		this.splitter1.TabIndex = 8;
		this.splitter1.TabStop = false;
		// 
		// m_ModelTreeView
		// 
		m_ModelTreeView.Dock = System.Windows.Forms.DockStyle.Left;
		m_ModelTreeView.HideSelection = false;
		m_ModelTreeView.Location = new System.Drawing.Point(0, 28);
		m_ModelTreeView.Name = "selectedElems";
		m_ModelTreeView.ShowRootLines = false;
		m_ModelTreeView.Size = new System.Drawing.Size(184, 188);
		m_ModelTreeView.TabIndex = 7;
		m_ModelTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnElementSelected);
		// 
		// m_MainToolBar
		// 
		m_MainToolBar.Buttons.AddRange(
			new System.Windows.Forms.ToolBarButton[] {
														 m_StateButton,
														 m_FilterDropDown,
														 m_IDButton
													 });
		m_MainToolBar.ButtonSize = new System.Drawing.Size(19, 16);
		m_MainToolBar.DropDownArrows = true;
		m_MainToolBar.ImageList = ElementImageProvider.GetInstance().Images;
		m_MainToolBar.Location = new System.Drawing.Point(0, 0);
		m_MainToolBar.Name = "mainToolbar";
		m_MainToolBar.ShowToolTips = true;
		m_MainToolBar.Size = new System.Drawing.Size(600, 28);
		m_MainToolBar.TabIndex = 6;
		m_MainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.OnToolBarButtonClick);
		// 
		// m_StateButton
		// 
		m_StateButton.ToolTipText = StringResources.Instance().GetString("logout_command_title");
		// 
		// m_FilterDropDown
		// 
		m_FilterDropDown.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
		m_FilterDropDown.ToolTipText = StringResources.Instance().GetString("project_and_baseline_group_title");
		// 
		// m_IDButton
		// 
		m_IDButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
		m_IDButton.ToolTipText = StringResources.Instance().GetString("show_req_ids_command_title");
		// 
		// RequirementPane
		// 
		this.Dock = System.Windows.Forms.DockStyle.Fill;
		this.Location = new System.Drawing.Point(0, 0);
		this.Name = "reqPane";
		this.Size = new System.Drawing.Size(600, 216);
		this.TabIndex = 1;
		this.Visible = true;
		// 
		// ReqPane
		// 
		this.Controls.Add(
			this.m_RequirementTreeView);
		this.Controls.Add(
			this.splitter2);
		this.Controls.Add(
			this.m_RequirementTableView);
		this.Controls.Add(
			this.splitter1);
		this.Controls.Add(
			this.m_ModelTreeView);
		this.Controls.Add(
			this.m_MainToolBar);
		this.Name = "ReqPane";
		this.Size = new System.Drawing.Size(600, 216);
		this.ResumeLayout(false);
		m_RefreshTimer = new Timer();
		m_RefreshTimer.Tick+= new EventHandler(OnRefreshTimerTick);
		m_RefreshTimer.Interval= 100;
		m_RefreshTimer.Start();
	}
	
	/// <summary>
	/// Child controls are disposed by the base class; only m_Components is released here.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if (disposing && (m_Components != null))
			m_Components.Dispose();
		base.Dispose(disposing);
	}

	#region properties

	public SelectedElementsTree GetSelectedElemsTree() { return m_ModelTreeView; }

	public RequirementElementsTree GetSelectedReqsTree() { return m_RequirementTableView; }

	public RequirementTreeView CreateTraceCommand() { return m_RequirementTreeView; }

	#endregion

	// sellect current req ids within source model
	private void OnElementSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		// Created before the try, so the finally can always restore the status.
		WaitCursorScope waitCursor=new WaitCursorScope(StringResources.Instance().GetString("scanning_model_for_reqs_status_message"));
		try
		{
			// Shows the requirements of the chosen model node, or clears the table when nothing is
			// selected.
			RequirementNode node=m_ModelTreeView.SelectedNode();
			if (node!=null)
				m_RequirementTableView.LoadRequirement(node.Entry, node.LivingStatus);
			else
				m_RequirementTableView.Clear();
		}
		finally
		{
			// The wait status is restored even if loading throws.
			waitCursor.RestoreReadyStatus();
		}
	}

	private void OnToolBarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
	{
        CommandToolBarButton tb=e.Button as CommandToolBarButton;
		// Tool bar buttons that are not command buttons, such as the filter drop-down, do nothing.
		if (tb==null) return;
		// m_StateButton is built with a null command, so SetLogoutCommand must run before it can
		// be clicked.
		tb.GetCommand().Execute(this.CreateContext());
	}

	/// <summary>
	/// Runs every 100 ms to sync the ID toggle and repaint after the pane moves on screen.
	/// </summary>
	private void OnRefreshTimerTick(object sender, System.EventArgs e)
	{
		CommandContext context=this.CreateContext();
		// The ID button's command must implement IContextCondition, or the cast gives null here.
		m_IDButton.Pushed=((m_IDButton.GetCommand() as IContextCondition).IsOn(context));
		// For example, with Location (0,0) and the pane's origin at screen (200,150), this gives
		// (200,150); moving the window 10 px right gives (210,150), which differs and triggers a
		// repaint.
		System.Drawing.Point location=base.PointToScreen(base.Location);
		if (!location.Equals(m_WinLocation))
		{
			Logger.GetInstance().Debug(this, "location changed");
			m_WinLocation=location;
			// A move without a resize raises no SizeChanged, so the repaint is forced here.
			this.OnSizeChanged(this, null);
		}
	}
}

/// <summary>
/// Used only for its side effect of refreshing node text.
/// </summary>
internal class RefreshNodeVisitor: ITreeNodeFilter
{
	public RefreshNodeVisitor()
	{
	}

	/// <summary>
	/// Refreshes each requirement node's text and returns false for every node.
	/// </summary>
	public bool OnNode(System.Windows.Forms.TreeNode Node)
	{
		// Nodes that are not requirement nodes are skipped.
		RequirementNode node=Node as RequirementNode;
		if (node==null) 
			return false;
		node.UpdateText();
		return false;
	}
}
