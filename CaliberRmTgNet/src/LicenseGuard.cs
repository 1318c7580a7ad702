using Elrevia.Together.License;

/// <summary>
/// Insure that only licensed users will use the plug-in.
/// </summary>
class LicenseGuard
{
    private LicenseGuard()
    { }

    /// <summary>
    /// Returns the Together licence check result; true means licensed.
    /// </summary>
    public static bool IsLicensed()
    {
        return LaunchSanctuary.isLicenseValid();
    }
}
