using Microsoft.Win32;

class RegistryOptionStore : IPropertyBag
{
	public RegistryOptionStore()
	{
	}

    public string[] GetPropertyNames()
    {
        return GetKey().GetValueNames();
    }

    public string GetProperty(string Name)
    {
        return (string) GetKey().GetValue(Name);
    }

    public void SetProperty(string Name, string Value)
    {
        // A null value deletes the entry instead of storing it; deleting an absent name is not an
        // error.
        if(Value != null)
            GetKey().SetValue(Name, Value);
        else
            GetKey().DeleteValue(Name, false);
    }

    private static RegistryKey GetKey()
    {
        // CreateSubKey opens the key or creates it if missing, so reads never fail on a first run.
        return Registry.CurrentUser.CreateSubKey("Software\\ExampleVendor\\CaliberRM for Together VS .NET\\2.0\\Options");
    }
}
