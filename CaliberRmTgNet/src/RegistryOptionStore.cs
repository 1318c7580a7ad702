/*
 * Property bag stored as string values under one fixed key for the current user; each call opens
 * the key, creating it if missing, and closes it after a single read or write.
 */
using Microsoft.Win32;

class RegistryOptionStore : IPropertyBag
{
	public RegistryOptionStore()
	{
	}

    public string[] GetPropertyNames()
    {
        using (RegistryKey key = GetKey())
            return key.GetValueNames();
    }

    public string GetProperty(string Name)
    {
        // A missing value comes back as null.
        using (RegistryKey key = GetKey())
            return (string) key.GetValue(Name);
    }

    public void SetProperty(string Name, string Value)
    {
        // A null value deletes the entry instead, and passing false avoids an error when it is
        // already absent.
        using (RegistryKey key = GetKey())
            if(Value != null)
                key.SetValue(Name, Value);
            else
                key.DeleteValue(Name, false);
    }

    private static RegistryKey GetKey()
    {
        return Registry.CurrentUser.CreateSubKey("Software\\ExampleVendor\\CaliberRM for Together VS .NET\\2.0\\Options");
    }
}
