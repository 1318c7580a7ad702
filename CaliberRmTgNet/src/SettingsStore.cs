/*
 * Map from names to strings. Set, GetAttribute and GetValueByName all go through the indexer.
 */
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
		// An unknown name reads as null, and setting a name again overwrites its value.
		get { return (string)values[s]; }
		set { values[s] = value; }
	}
	
	public void Set(string Name, string Value) { this[Name] = Value; }
	public string GetAttribute(string Name) { return this[Name]; }
	public string GetValueByName(string Name) { return this[Name]; }

	private Hashtable values = null;
}
