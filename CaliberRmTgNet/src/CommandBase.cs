using System;

/// <summary>
/// Abstract implementation of IExecutableAction - for convenience.
/// Each command has a name and a group ID, can execute itself,
/// and is associated with the pane.
/// </summary>
abstract class CommandBase : IExecutableAction, IActionItem
{
    private string wCmdName;
    private string wCmdGroupId;
    protected RequirementPane pane;

    public abstract void ExecuteImpl(CommandContext Ctx);

    /// <summary>
    /// The group id starts as null until a caller sets it.
    /// </summary>
    public CommandBase(string Name, RequirementPane Pane)
    {
        this.wCmdName = Name;
        this.wCmdGroupId = null;
        this.pane = Pane;
    }

    /// <summary>
    /// By default a command is listed, and cannot apply to the context; subclasses opt in
    /// by overriding these.
    /// </summary>
    public virtual bool IsApplicable(CommandContext Ctx)
    {
        return true;
    }

    public virtual bool CanApply(CommandContext Ctx)
    {
        return false;
    }

    /// <summary>
    /// Command is always associated with the user interface -
    /// execution can produce error messages.
    /// </summary>
    public virtual void Execute(CommandContext Ctx)
    {
        // Every failure in ExecuteImpl is caught and logged here, so no exception from a command
        // reaches the caller.
        try
        {
            ExecuteImpl(Ctx);
        } catch (CacheException x)
        {
            // A CacheException already carries a formatted message, so it is logged without
            // translation.
            ErrorLogger.Error(this, x.Message, x);
        } catch (System.Exception x)
        {
            String lCaption = "";
            // Server errors arrive as wrapped Java exceptions, so the exception class name is
            // matched as a substring of the message. The first match wins, and any unmatched
            // message is shown as it stands.
            if (x.Message.IndexOf("com.starbase.caliber.server.InvalidLoginException") >= 0)
                lCaption += StringResources.Instance().GetString("invalid_userid_message");
            else if (x.Message.IndexOf("com.starbase.caliber.security.CaliberSecurityException") >= 0
             || x.Message.IndexOf("java.lang.SecurityException") >= 0)
                lCaption += StringResources.Instance().GetString("access_denied_message");
            else if (x.Message.IndexOf("com.starbase.caliber.server.AccountDisabledException") >= 0)
                lCaption += StringResources.Instance().GetString("account_disabled_message");
            else if (x.Message.IndexOf("UnknownHostException") >= 0)
                lCaption += StringResources.Instance().GetString("unknown_host_message");
            else if (x.Message.IndexOf("com.starbase.caliber.server.LicenseExpirationException") >= 0
                || x.Message.IndexOf("com.starbase.caliber.server.NoAvailableLicenseException") >= 0)
                lCaption += StringResources.Instance().GetString("no_license_message");
            else if (x.Message.IndexOf("com.starbase.caliber.server.UserMustChangePasswordException") >= 0)
                lCaption += StringResources.Instance().GetString("must_change_password_message");
            else if (x.Message.IndexOf("com.starbase.caliber.server.RemoteServerException") >= 0)
                lCaption += StringResources.Instance().GetString("server_error_message");
            else
                lCaption += x.Message;
            ErrorLogger.Error(this, lCaption, x);
        }
    }

    public virtual string Name
    {
        get { return wCmdName; }
        set { wCmdName = value; }
    }

    public virtual string GroupId
    {
        get { return wCmdGroupId; }
        set { wCmdGroupId = value; }
    }
}
