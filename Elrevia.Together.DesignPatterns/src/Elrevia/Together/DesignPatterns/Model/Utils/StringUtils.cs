/*
 * Strips every leading underscore from a string, so "__role" becomes "role", and turns null into
 * an empty string.
 */
namespace Elrevia.Together.DesignPatterns.Model.Utils {
	public class StringUtils {

		public static string removeLeadingUnderscore(string text) {
			if (text == null) {
				return "";
			}

			int count = 0;
			while (count < text.Length && text[count] == '_') {
				count++;
			}

			if (count <= 0) {
				return text;
			}

			return text.Remove(0, count);
		}
	}
}
