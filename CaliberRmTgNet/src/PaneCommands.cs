using System;
using CaliberRmTgNet;

/// <summary>
/// Log in with what the login pane holds; on success the control switches to the requirements pane.
/// </summary>
class LoginCommand : CommandBase
{
    private CaliberRmTgNet.Control mControl;

    public LoginCommand(string Name, CaliberRmTgNet.Control Ctl) :
        base(Name, null)
    {
        mControl = Ctl;
    }

    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }

    public override void ExecuteImpl(CommandContext Ctx)
    {
        LoginPane login = mControl.LoginPane;
        string server = login.GetServerName();
        string user = login.GetUserName();
        WaitCursorScope lWait = new WaitCursorScope(StringResources.Instance().GetString("logging_in_status_message"));
        try
        {
            CaliberClient.GetInstance().Connect(server, user, login.GetPassword());
        }
        finally
        {
            login.ClearPassword();
            lWait.RestoreReadyStatus();
        }

        Config cfg = Config.GetInstance();
        cfg.SetProperty("LastServerName", server);
        cfg.SetProperty("LastUserName", user);
        string servers = cfg.GetProperty("ServerList", "");
        cfg.SetProperty("ServerList", StringUtils.Join(StringUtils.Split(servers.Length == 0 ? server : servers + ";" + server), true));
        string project = cfg.GetProperty("LastProjectName", "");
        string baseline = cfg.GetProperty("LastBaselineName", "");
        CaliberClient.GetInstance().ResolveProjectAndBaseline(ref project, ref baseline);
        cfg.SetProperty("LastProjectName", project);
        cfg.SetProperty("LastBaselineName", baseline);
        cfg.Save();

        mControl.SwitchToReqPane();
        mControl.RequirementsPane.LoadLastSelection();
    }
}

/// <summary>
/// a project in the project and baseline menu; its baselines are the commands inside it
/// </summary>
class ProjectGroup : NamedItem
{
    private string mProjName;

    public ProjectGroup(string Id, string Name, string ProjectName)
        : base(Id, Name)
    {
        mProjName = ProjectName;
    }

    public override bool IsApplicable(CommandContext Ctx)
    {
        return true;
    }
}

/// <summary>
/// one filter in the filters menu: its off command and its options are inside it
/// </summary>
class FilterGroup : NamedItem, IContextCondition
{
    private string mFilterId;

    public FilterGroup(string Id, string Name, RequirementPane Pane, string FilterId)
        : base(Id, Name)
    {
        mFilterId = FilterId;
    }

    public override bool IsApplicable(CommandContext Ctx)
    {
        return true;
    }

    public bool IsOn(CommandContext Ctx)
    {
        return FilterRegistry.GetInstance().IsFilterEnabled(mFilterId);
    }
}

/// <summary>
/// turns one filter off
/// </summary>
class FilterOffCommand : CommandBase, IContextCondition
{
    private string mFilterId;

    public FilterOffCommand(string Name, RequirementPane Pane, string FilterId)
        : base(Name, Pane)
    {
        mFilterId = FilterId;
    }

    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }

    public override void ExecuteImpl(CommandContext Ctx)
    {
        FilterRegistry.GetInstance().SetFilterEnabled(mFilterId, false);
        pane.CreateTraceCommand().Refresh();
    }

    public bool IsOn(CommandContext Ctx)
    {
        return !FilterRegistry.GetInstance().IsFilterEnabled(mFilterId);
    }
}

/// <summary>
/// turns a filter on with one of its options
/// </summary>
class FilterOptionCommand : CommandBase, IContextCondition
{
    private string mFilterId;
    private string mOption;

    public FilterOptionCommand(string Name, RequirementPane Pane, string FilterId, string Option)
        : base(Name, Pane)
    {
        mFilterId = FilterId;
        mOption = Option;
    }

    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }

    public override void ExecuteImpl(CommandContext Ctx)
    {
        FilterRegistry.GetInstance().SetFilterCurrentOption(mFilterId, mOption);
        FilterRegistry.GetInstance().SetFilterEnabled(mFilterId, true);
        pane.CreateTraceCommand().Refresh();
    }

    public bool IsOn(CommandContext Ctx)
    {
        return FilterRegistry.GetInstance().IsFilterEnabled(mFilterId) &&
            Object.Equals(FilterRegistry.GetInstance().GetFilterCurrentOption(mFilterId), mOption);
    }
}

/// <summary>
/// the plug-in's control, once created
/// </summary>
class CaliberControlAccess
{
    public static readonly CaliberControlAccess Instance = new CaliberControlAccess();

    public CaliberRmTgNet.Control Control;

    /// <summary>
    /// the requirements pane, or null while nobody is logged in
    /// </summary>
    public RequirementPane GetCaliberControl()
    {
        return Control == null ? null : Control.RequirementsPane;
    }
}

partial class SelectedElementsTree
{
    /// <summary>
    /// the model selection changed: show the newly selected elements
    /// </summary>
    public void UpdateSaveButtonState(bool CheckTracedStatus)
    {
        Refresh(CheckTracedStatus);
    }
}

partial class RequirementPane
{
    /// <summary>
    /// shows the server and user on the state button and the active filters on the filter drop-down
    /// </summary>
    public void UpdatePane()
    {
        CaliberClient client = CaliberClient.GetInstance();
        if (client.IsConnected())
            m_StateButton.Text = client.CurrentUserId + "@" + client.Server;
        m_FilterDropDown.ToolTipText = FilterRegistry.GetInstance().GetActiveFilterDescription();
    }
}

partial class ShowLinkedElementsCommand
{
    /// <summary>
    /// shows the model elements linked to the requirement selected in the requirements tree
    /// </summary>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        RequirementNode reqNode = Ctx.GetSelectedReqNode(ContextType.AllRequirements);
        if (null == reqNode)
            return;
        pane.GetSelectedReqsTree().LoadRequirement(reqNode.Entry, reqNode.LivingStatus);
    }
}

partial class SelectInReqTreeCommand
{
    /// <summary>
    /// selects, in the requirements tree, the requirement selected among the selected elements
    /// </summary>
    public override void ExecuteImpl(CommandContext Ctx)
    {
        RequirementNode reqNode = Ctx.GetSelectedReqNode(ContextType.SelectedElements);
        if (null == reqNode)
            return;
        RequirementNodeFinder finder = new RequirementNodeFinder(reqNode.ReqIdentifier);
        TreeNodeSearch.FindNode(pane.CreateTraceCommand().RootNode(), finder);
        if (null != finder.GetMatchedNode())
            pane.CreateTraceCommand().SelectedNode = finder.GetMatchedNode();
    }
}
