using System.Collections;

/// <summary>
/// holds string settings by name
/// </summary>
	class SettingsStore
{
	public SettingsStore()
	{
		values = new Hashtable();
	}

	public string this[string s]
	{
		// Unknown names return null.
		get { return (string)values[s]; }
		set { values[s] = value; }
	}
	
	private Hashtable values = null;
}
