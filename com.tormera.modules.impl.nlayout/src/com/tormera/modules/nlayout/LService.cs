namespace com.tormera.modules.nlayout
{
	/// <summary>
	/// A registered service: the class that provides it and the properties it was registered with.
	/// </summary>
	public interface LService
	{
		java.lang.Class getServiceClass();
		string getPropertyValue(string propertyName);
		string getLocalisedPropertyValue(string propertyName);
	}
}
