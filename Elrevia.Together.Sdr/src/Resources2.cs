/*
 * Looks up localized strings from the caller's resource provider. GetStringOrDefault substitutes
 * the given default when the lookup returns null.
 */
using Elrevia.Together.OpenAPI3.Resources;

internal
class Resources2
{
  internal static string GetString2(string key)
  {
    return ResourcesAccess.ResManager.CallerResourceProvider().GetString(key);
  }

  internal static string GetStringOrDefault(string key, string defaultValue)
  {
    string value = ResourcesAccess.ResManager.CallerResourceProvider().GetString(key);
    if (value != null)
    {
      return value;
    }

    return defaultValue;
  }
}
