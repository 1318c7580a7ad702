namespace com.tormera.modules.nlayout.adjustment
{
	/// <summary>
	/// Holds the user's values of the layout properties, by property name.
	/// </summary>
	public interface PropertyManager
	{
		string getValue(string propertyName, string defaultValue);
	}
}
