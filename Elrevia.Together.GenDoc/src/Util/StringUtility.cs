/*
 * Path and text helpers for the generated HTML. processPackageName turns a dotted package into a
 * back-slashed folder, and processBackSlashes normalises that to forward slashes. getRelativePath
 * prefixes one "../" per folder level of the requesting file and runs processExtraSymbols on the
 * combined result. The resource helpers read localized strings and mark missing keys visibly.
 */
using System;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.GenDoc.Util
{
    /// Provides methods for managing Generate Documentation strings.
	public class StringUtility
	{
		/// <summary>
		/// One step up for each directory level of the requesting file.
		/// </summary>
		private const string relPrefix = "../";

        /// <summary>
		/// Returns the path of <code>toFileName</code> relative to <code>fromFileName</code>
		/// </summary>
		public static String getRelativePath(String toFileName, String fromFileName) {
			// Leading slashes are stripped so that both paths count as relative to the
			// documentation root.
			if (toFileName == null) {
				return null;
			}
			if (toFileName.StartsWith("/")) {
				toFileName = toFileName.Substring(1);
			}
			if (fromFileName != null && fromFileName.StartsWith("/")) {
				fromFileName = fromFileName.Substring(1);
			}
			String result1 = "";
			if (fromFileName != null){
				int slashCounter = -1;
                int i = 0;
			    // The loop runs once per slash and once more when IndexOf returns -1, so starting
			    // at -1 leaves the exact slash count; "a/b/page.html" has two slashes and gives
			    // "../../".
			    do{
					i = fromFileName.IndexOf("/", i) + 1;
					++slashCounter;
				}while (i > 0);
				for (int j = 0; j < slashCounter; j++) {
					result1 += relPrefix;
				}
			}
			// Example: target "com/acme/X.html" from "a/b.html" gives "../com/acme/X.html".
			result1 += processBackSlashes(toFileName);
            // processExtraSymbols examines only the start of the combined path, after any leading
            // "../" steps.
            result1 = processExtraSymbols(result1);
			return result1;
		}

	    /// <summary>Return prefix to convert path from one to another input directory </summary>
		public static String getRelativeFilePrefix(String fromFileName) {
			// Uses the same slash count, e.g. "x/y/z.html" gives "../../" and a name without
			// slashes gives "".
			if (fromFileName == null) {
				return null;
			}
			String result = "";
			int slashCounter = -1;
		    int i = 0;
		    do{
				i = fromFileName.IndexOf("/", i) + 1;
				++slashCounter;
			}while (i > 0);
			for (int j = 0; j < slashCounter; j++) {
				result += relPrefix;
			}
			return result;
		}

        /// <summary>
        /// Replaces back slashes with forward slashes.
        /// </summary>
        /// <param name="source">
        /// Source string.
        /// </param>
        /// <returns>
        /// The converted string, or an empty string for <code>null</code>.
        /// </returns>
        public static String processBackSlashes( String source ) {
            return ( source == null ? "" : source.Replace(@"\", "/") ); //$NON-NLS-1$ //$NON-NLS-2$
        }

		/// <summary>
		/// Prefixes reserved device names with an underscore and replaces angle brackets.
		/// </summary>
		public static String processExtraSymbols( String source ) {
            if ( source == null ) {
                return "";
            }

			// Matching uses a lower-cased copy, while the result keeps the original casing.
			String tmp = source.ToLower();
			// Extra leading "../" steps are set aside so that at most one remains for the checks below.
			String upPrefix = ""; //$NON-NLS-1$
			while (tmp.StartsWith("../../")) { //$NON-NLS-1$
				upPrefix += relPrefix;
				tmp = tmp.Substring(3);
				source = source.Substring(3);
			}
			if ( tmp.StartsWith("aux.")  || //$NON-NLS-1$
				 tmp.StartsWith("con.")  || //$NON-NLS-1$
				 tmp.StartsWith("nul.")  || //$NON-NLS-1$
				 tmp.StartsWith("com1.") || //$NON-NLS-1$
				 tmp.StartsWith("com2.") || //$NON-NLS-1$
				 tmp.StartsWith("com3.") || //$NON-NLS-1$
				 tmp.StartsWith("com4.") || //$NON-NLS-1$
				 tmp.StartsWith("com5.") || //$NON-NLS-1$
				 tmp.StartsWith("com6.") || //$NON-NLS-1$
				 tmp.StartsWith("com7.") || //$NON-NLS-1$
				 tmp.StartsWith("com8.") || //$NON-NLS-1$
				 tmp.StartsWith("com9.") || //$NON-NLS-1$
				 tmp.StartsWith("prn.")  || //$NON-NLS-1$
				 tmp.StartsWith("lpt1.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt2.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt3.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt4.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt5.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt6.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt7.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt8.") || //$NON-NLS-1$
				 tmp.StartsWith("lpt9.")){  //$NON-NLS-1$
                // e.g. "Com1.html" becomes "_Com1.html".
                source = "_" + source; //$NON-NLS-1$
            } else if (tmp.StartsWith("../aux.")  || //$NON-NLS-1$
				 tmp.StartsWith("../con.")  || //$NON-NLS-1$
				 tmp.StartsWith("../nul.")  || //$NON-NLS-1$
				 tmp.StartsWith("../com1.") || //$NON-NLS-1$
				 tmp.StartsWith("../com2.") || //$NON-NLS-1$
				 tmp.StartsWith("../com3.") || //$NON-NLS-1$
				 tmp.StartsWith("../com4.") || //$NON-NLS-1$
				 tmp.StartsWith("../com5.") || //$NON-NLS-1$
				 tmp.StartsWith("../com6.") || //$NON-NLS-1$
				 tmp.StartsWith("../com7.") || //$NON-NLS-1$
				 tmp.StartsWith("../com8.") || //$NON-NLS-1$
				 tmp.StartsWith("../com9.") || //$NON-NLS-1$
				 tmp.StartsWith("../prn.")  || //$NON-NLS-1$
				 tmp.StartsWith("../lpt1.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt2.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt3.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt4.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt5.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt6.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt7.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt8.") || //$NON-NLS-1$
				 tmp.StartsWith("../lpt9.") ){ //$NON-NLS-1$
                // Substring(3) drops the "../" so that the underscore goes before the file name:
                // "../aux.html" becomes "../_aux.html".
                source = "../_" + source.Substring(3); //$NON-NLS-1$
            }

            // Angle brackets from generic names become underscores, e.g. "List<T>.html" becomes
            // "List_T_.html".
            source = source.Replace("<", "_"); //$NON-NLS-1$ //$NON-NLS-2$
            source = source.Replace(">", "_"); //$NON-NLS-1$ //$NON-NLS-2$
            source = upPrefix + source;
            return source;
		}

	    /// <summary>
	    /// Converts a package name into a folder path starting with a back slash.
	    /// </summary>
	    public static String processPackageName(String packageName)
		{
	        // e.g. "com.acme" gives "\com\acme"; null gives "", which places pages at the root.
	        if(packageName == null)
	            return ""; //$NON-NLS-1$

	        if(packageName.StartsWith("\\")) { //$NON-NLS-1$
				return packageName.Replace(".", "\\"); //$NON-NLS-1$ //$NON-NLS-2$
			} else {
				return "\\" + packageName.Replace(".", "\\"); //$NON-NLS-1$ //$NON-NLS-2$
			}
	    }

		private static String getStringFromResource(String key) {
            // An empty string counts as missing too, so both a missing and an empty entry produce
            // the key enclosed in exclamation marks.
            string res = ResourcesAccess.ResManager.CallerResourceProvider().GetString(key);
            if (res != null && res.Length > 0) {
                return res;
            }
			return "!" + key + "!"; //$NON-NLS-1$ //$NON-NLS-2$
		}

		/// <summary>
		/// Returns the specific string from the plugin's resources.
		/// </summary>
		/// <param name="key">The key of the string to retrieve.</param>
		/// <returns>The sting that corresponds to the specified key.
		/// If such key is not defined in the plugin's resources the
		/// key enclosed in exclamation marks will be returned.</returns>
		public static String getString(String key) {
			return getStringFromResource(key);
		}

		public static String getFormattedString(String key, Object arg) {
			String resString = getStringFromResource(key);
			// A null argument is replaced by an empty string, so a {0} placeholder is formatted as
			// empty.
			if(arg == null)
				 arg = ""; //$NON-NLS-1$
			return string.Format(resString, arg);
		}

	}
}
