using System;
using CaliberRmTgNet;

/// <summary>
/// Selects a project/baseline pair, as a command the UI
/// may send to its controller.
/// </summary>
class SelectProjectCommand : CommandBase, IContextCondition
{
    private String mProjName;
    private String mBaselineName;

    public SelectProjectCommand(string Name, RequirementPane Pane, String ProjectName, String BaselineName) :
        base(Name, Pane)
    {
        this.mBaselineName = BaselineName;
        this.mProjName = ProjectName;
    }

    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }

    public override void ExecuteImpl(CommandContext Ctx)
    {
        // Remember current selection in the config file
        Config lCfg = Config.GetInstance();
        String lPrevProjectName = lCfg.GetProperty("LastProjectName", "");
        String lPrevBaselineName = lCfg.GetProperty("LastBaselineName", "");
        // Selecting the pair already stored in the config is a no-op: nothing is saved and nothing
        // is refreshed.
        if (Object.Equals(mProjName, lPrevProjectName) &&
            Object.Equals(mBaselineName, lPrevBaselineName))
        {
            Logger.GetInstance().Debug(this,
                "skipped refilling req tree for the same project/baseline " +
                lPrevProjectName + "/" + lPrevBaselineName);
            return;
        }
        // The config is saved before the cache and the trace tree are refreshed, so IsOn reports
        // the new pair even if the refresh fails.
        lCfg.SetProperty("LastProjectName", mProjName);
        lCfg.SetProperty("LastBaselineName", mBaselineName);
        lCfg.Save();

        // Notify data model about a change in selection,
        // so that its clients can refill requirement trees..
        CaliberClient.GetInstance().CacheRequirementPair(mProjName, mBaselineName); // notify data changed
        pane.CreateTraceCommand().Refresh();
        Logger.GetInstance().Debug(this,
                "selected project " + mProjName + " and baseline " + mBaselineName);
    }

    /// <summary>
    /// This reports the command as checked when its pair matches the last saved selection; an empty
    /// string stands for an unset value.
    /// </summary>
    public bool IsOn(CommandContext Ctx)
    {
        Config lCfg = Config.GetInstance();
        String lCurProjectName = lCfg.GetProperty("LastProjectName", "");
        String lCurBaselineName = lCfg.GetProperty("LastBaselineName", "");
        return Object.Equals(mProjName, lCurProjectName) &&
            Object.Equals(mBaselineName, lCurBaselineName);
    }
}
