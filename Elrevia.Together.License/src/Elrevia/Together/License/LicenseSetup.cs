/*
 * Launches licensing, then installs a TogetherLicenseManager for shared access and returns the
 * launch's result code.
 */
using System.Windows.Forms;
using Elrevia.Together.License;
using Elrevia.Together.InternalAPI.License;

namespace Elrevia.Together.License
{
public abstract class LicenseSetup
{
	public static int Setup()
	{
		int result = LaunchSanctuary.launchLicense();
		LicenseManagerAccess.LicenseManager = new TogetherLicenseManager();
		return result;
	}
}
}
