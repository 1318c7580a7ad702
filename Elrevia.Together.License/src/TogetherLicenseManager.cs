/*
 * Implements the license-manager interface by forwarding each query and action to LaunchSanctuary.
 * Diagram checks use a per-instance table that the constructor fills from a static list, so a
 * diagram name is first translated to its feature key before the boolean lookup. Feature and
 * property queries pass their names straight through.
 */
using System.Windows.Forms;
using Elrevia.Together.License;
using Elrevia.Together.InternalAPI.License;
using System.Collections;

internal class TogetherLicenseManager : ILicenseManager
{
	/// <summary>
	/// Pairs of diagram name and license feature key; Class and Package Diagram share one key, so
	/// they are allowed or denied together.
	/// </summary>
	private static string [][] diagramFeatures;
	private Hashtable diagramLicenseKeys = new Hashtable();

	static TogetherLicenseManager()
	{
		diagramFeatures = new string[][]
		{
			new string[] {"Class Diagram", "license.diagram.class"},
			new string[] {"Package Diagram", "license.diagram.class"},
			new string[] {"Activity Diagram", "license.diagram.activity"},
			new string[] {"Component Diagram", "license.diagram.component"},
			new string[] {"Deployment Diagram", "license.diagram.deployment"},
			new string[] {"State Diagram", "license.diagram.statechart"},
			new string[] {"Use Case Diagram", "license.diagram.usecase"},
			new string[] {"Interaction Diagram", "license.diagram.intercation"}
		};
	}

	public TogetherLicenseManager()
	{
		FillDiagramLicenseKeys();
	}

	public bool IsFeatureAllowed(string feature)
	{
		return LaunchSanctuary.GetBooleanFeature(feature);
	}

	public bool IsDiagramAllowed(string metaclass)
	{
		bool allowed = false;
		// Hashtable's indexer yields null for an unknown name, such as a misspelled metaclass,
		// which leaves allowed false without calling LaunchSanctuary.
		string licenseKey = diagramLicenseKeys[metaclass] as string;
		if (!(licenseKey == null))
		{
			allowed = LaunchSanctuary.GetBooleanFeature(licenseKey);
		}
		return allowed;
	}

	public string GetPatternList()
	{
		string patternList = LaunchSanctuary.GetStringFeature("license.pattern.list");
		return patternList;
	}

	public string GetLicenseProperty(string propertyName)
	{
		return LaunchSanctuary.GetStringFeature(propertyName);
	}

	public void RunLicenseManager()
	{
        LaunchSanctuary.launchLicenseManager();
	}

	public void RegisterLicense()
	{
        LaunchSanctuary.registerLicense();
	}

	public void DoCheckOutBelise()
	{
		LaunchSanctuary.DoCheckOutBelise();
	}

	public void DoCheckInFully()
	{
		LaunchSanctuary.DoCheckInFully();
	}

	public bool IsCheckOutPossible()
	{
		return LaunchSanctuary.IsCheckOutPossible();
	}

	public bool IsCheckInPossible()
	{
		return LaunchSanctuary.IsCheckInPossible();
	}

	private void  FillDiagramLicenseKeys()
	{
		for (int index = 0; index < diagramFeatures.Length; index++)
		{
			// Hashtable.Add throws on a repeated key, so every name in diagramFeatures must stay
			// distinct.
			diagramLicenseKeys.Add(diagramFeatures[index][0], diagramFeatures[index][1]);
		}
	}
}
