/*
 * Looks up localized message text by key in a shared resource bundle. A missing key is returned
 * wrapped in exclamation marks, so "title" gives "!title!" instead of throwing.
 */
namespace com.elrevia.velbero.@internal.core.plugin.report {
    public class Messages {
        private static readonly java.util.ResourceBundle RESOURCE_BUNDLE = java.util.ResourceBundle.getBundle("com.elrevia.velbero.internal.core.plugin.report.messages");

        public static string getString(string key) {

            try {
                return RESOURCE_BUNDLE.getString(key);
            }
            catch (java.util.MissingResourceException ) {
                return "!" + key + "!";
            }
        }

        private Messages() {
        }
    }
}
