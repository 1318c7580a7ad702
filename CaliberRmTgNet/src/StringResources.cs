/*
 * Singleton that resolves UI string keys through a resource provider obtained once, when the
 * static instance is created.
 */
using Elrevia.Together.OpenAPI3.Resources;

class StringResources
{
	private static StringResources mInstance = new StringResources();

	private IResProvider mProvider = null;

	private StringResources()
	{
		mProvider = ResourcesAccess.ResManager.CallerResourceProvider();
	}

	public static StringResources Instance()
	{
		if (mInstance == null)
			mInstance = new StringResources();
		return mInstance;
	}

	public string GetString(string Key)
	{
		return mProvider.GetString(Key);
	}
}
