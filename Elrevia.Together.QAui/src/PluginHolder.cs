/// <summary>
/// Holds the plugin instance from the first SetInstance call and ignores later calls. Until then
/// GetInstance returns null.
/// </summary>
internal class PluginHolder
{
	private static AuditPlugin instance = null;

	public PluginHolder ()
	{
	}

	public static AuditPlugin GetInstance ()
	{
		return instance;
	}

	public static void SetInstance (AuditPlugin plugin)
	{
		if (instance == null)
		{
			instance = plugin;
		}
	}
}
