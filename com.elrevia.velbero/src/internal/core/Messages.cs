/*
 * Looks up the engine's message text by key in its resource bundle. A missing key is returned
 * wrapped in exclamation marks.
 */
namespace com.elrevia.velbero.@internal.core
{
	public class Messages
	{
		private static readonly java.util.ResourceBundle RESOURCE_BUNDLE = java.util.ResourceBundle.getBundle("com.elrevia.velbero.internal.core.messages");

		public static string getString(string key)
		{
			try
			{
				return RESOURCE_BUNDLE.getString(key);
			}
			catch (java.util.MissingResourceException)
			{
				return "!" + key + "!";
			}
		}

		private Messages()
		{
		}
	}
}
