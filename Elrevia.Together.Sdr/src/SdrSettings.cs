/*
 * Loads four SDR options from configuration. It starts from built-in defaults (nesting limit 10,
 * self messages on, full diagnostics off, existing code preserved) and overrides each option the
 * chosen config level defines. That level is the enclosing Project's level when the namespace has
 * one, and the default level otherwise. LoadSettings also turns MessageLog on or off to match the
 * diagnostic option. Before it runs, the getters return only the field defaults of 0 and false.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Utils;

class SdrSettings
{
	int maxCallNestingNum;
	bool includeSelfMessages;
	bool showFullDiagnostic;
	bool preserveExistingCode;


	internal void LoadSettings(Entity nameSpace)
	{
		// Defaults are reset on every call, so an option later removed from config reverts instead
		// of keeping the previous load's value.
		maxCallNestingNum = 10;
		includeSelfMessages = true;
		showFullDiagnostic = false;
		preserveExistingCode = true;
		IConfigLevel configLevel = GetConfigLevel(nameSpace);
		IConfigOption configOption = configLevel.getOption("SDR.MaxCallNestingNum");
		// A zero or negative limit is ignored; for example, a configured 0 leaves the limit at 10.
		if (configOption != null && configOption.ValueAsInteger > 0)
		{
			maxCallNestingNum = configOption.ValueAsInteger;
		}

		configOption = configLevel.getOption("SDR.IncludeSelfMessages");
		if (configOption != null)
		{
			includeSelfMessages = configOption.ValueAsBoolean;
		}

		configOption = configLevel.getOption("SDR.ShowFullDiagnostic");
		if (configOption != null)
		{
			showFullDiagnostic = configOption.ValueAsBoolean;
		}

		configOption = configLevel.getOption("SDR.PreserveExistingCode");
		if (configOption != null)
		{
			preserveExistingCode = configOption.ValueAsBoolean;
		}

		MessageLog.SetEnabled(showFullDiagnostic);
	}

	internal int MaxCallNestingNum
	{
		get{return maxCallNestingNum;}
	}


	internal bool IncludeSelfMessages
	{
		get{return includeSelfMessages;}
	}

	internal bool ShowFullDiagnostic
	{
		get{return showFullDiagnostic;}
	}

	internal bool PreserveExistingCode
	{
		get{return preserveExistingCode;}
	}


	IConfigLevel GetConfigLevel(Entity nameSpace)
	{
		if (nameSpace==null)
		{
			return ConfigAccess.getInstance().getDefaultLevel();
		}

		IConfigLevel configLevel = null;
		// The Project ancestor's unique id selects its project level, so namespaces outside any
		// project fall back to the default level.
		Element parent = ModelSearchHelper.FindParentByMetaclass(nameSpace, "Project");
		if (parent != null)
		{
			configLevel = ConfigAccess.getInstance().getProjectLevel(parent.getUniqueName().getUin());
		}
		else
		{
			configLevel = ConfigAccess.getInstance().getDefaultLevel();
		}

		return configLevel;
	}
}
