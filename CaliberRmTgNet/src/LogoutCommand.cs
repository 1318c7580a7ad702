/*
 * Logs the user out: ExecuteImpl disconnects the client under a wait-cursor status, resets the
 * active window caption to the add-in title, then switches the control to the login pane, while
 * CommandBase.Execute reports any error.
 */
using CaliberRmTgNet;

/// <summary>
/// Log out, e.g. switch the pane control to the login dialog.
/// </summary>
class LogoutCommand : CommandBase
{
    private CaliberRmTgNet.Control mControl;

    public LogoutCommand(string Name, CaliberRmTgNet.Control Ctl) :
        base(Name, null)
    {
        mControl = Ctl;
    }

    /// <summary>
    /// Reverses both CommandBase defaults, so the command is not listed yet can apply.
    /// </summary>
    public override bool IsApplicable(CommandContext Ctx)
    {
        return false;
    }

    public override bool CanApply(CommandContext Ctx)
    {
        return true;
    }

    public override void ExecuteImpl(CommandContext Ctx)
    {
        WaitCursorScope lWait = new WaitCursorScope(StringResources.Instance().GetString("logging_out_status_message"));
        // A failed disconnect only logs a warning, so logout still goes on.
        try
        {
            CaliberClient.GetInstance().Disconnect();
        } catch (System.Exception x) {
            Logger.GetInstance().Warning(this, "error while disconnecting: " + x.Message);
        } finally
        {
            lWait.RestoreReadyStatus();
        }
        try
        {
            ActiveWindowHolder.Instance().ActiveWindow.Caption =
                StringResources.Instance().GetString("addin_title");
        } catch (System.Exception x) {
            ErrorLogger.Bug(this, "failed to set tool window caption", x);
        }

        mControl.SwitchToLoginPane();
    }
}
