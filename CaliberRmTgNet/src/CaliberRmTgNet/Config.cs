/*
 * Copies every property from the option store into a hashtable once, when the single instance is
 * built; reads and writes then use only that table, and changes reach the store only when Save is
 * called.
 */
using System.Collections;

namespace CaliberRmTgNet
{
	/// <summary>
	/// the plug-in's settings: read from the option store once, written back on Save
	/// </summary>
	internal class Config
	{
		private static Config s_Instance = new Config();
		private IPropertyBag m_Store = new RegistryOptionStore();
		private Hashtable m_Values = new Hashtable();

		public static Config GetInstance() { return s_Instance; }

		private Config()
		{
			foreach (string name in m_Store.GetPropertyNames())
				m_Values[name] = m_Store.GetProperty(name);
		}

		public string GetProperty(string Name, string Default)
		{
			string value = (string)m_Values[Name];
			// A missing name, or a null value, gives Default.
			return value == null ? Default : value;
		}

		public void SetProperty(string Name, string Value)
		{
			m_Values[Name] = Value;
		}

		public void Save()
		{
			// Writes back every entry, changed or not.
			foreach (DictionaryEntry entry in m_Values)
				m_Store.SetProperty((string)entry.Key, (string)entry.Value);
		}
	}
}
