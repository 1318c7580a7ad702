/*
 * Maps language names to single-bit language codes and back, and tests a bit mask for a language,
 * using the same masks that getSupportedLanguages returns.
 */
using System;
namespace com.elrevia.velbero.core.misc
{
    /// <summary> 
    /// Convert language names to supported languages and vice versa.
    /// </summary>
    public class LanguageConverter
    {
        private const string CSHARP = "csharp";
        private const string VBNET = "vbnet";
        private const string JAVA = "java";
        private const string DELPHI = "delphi";
        private const string CPP = "cpp";
        /// <summary>
        /// Second spelling accepted for C++; only cpp is produced in the reverse direction.
        /// </summary>
        private const string CPP1 = "C++";

        /// <summary> 
        /// Translates given language to the supported languages.
        /// </summary>
        /// <param name="lang">Language string that should be translated.</param>
        /// <returns>Supported languages.</returns>
        public static int getAptLanguage(string lang)
        {
            // The comparison is exact and case-sensitive, so Java or CSHARP do not match; lang
            // must not be null, since Equals is called on it.
            if (lang.Equals(CSHARP))
            {
                return 2;
            }
            if (lang.Equals(VBNET))
            {
                return 4;
            }
            if (lang.Equals(JAVA))
            {
                return 1;
            }
            if (lang.Equals(DELPHI))
            {
                return 16;
            }
            if ((lang.Equals(CPP)) || (lang.Equals(CPP1)))
            {
                return 32;
            }
            // Any other name yields -1 rather than 0.
            return -1;
        }

        /// <summary> 
        /// Translates given supported language to the language.
        /// </summary>
        /// <param name="aptLang">Supported language that should be translated.</param>
        /// <returns>Language.</returns>
        public static string getLanguage(int aptLang)
        {
            // Only single-bit codes map back. getLanguage(32) gives cpp, so C++ does not
            // round-trip, and a combined mask such as 3, or any unknown value, gives an empty
            // string.
            switch (aptLang)
            {
                case 2: 
                    return CSHARP;

                case 4: 
                    return VBNET;

                case 16: 
                    return DELPHI;

                case 32: 
                    return CPP;

                case 1: 
                    return JAVA;

                default: 
                    return "";
            }
        }

        /// <summary> 
        /// Check if given languages contains specific supported language.
        /// </summary>
        /// <param name="aptLangs">Supported languages.</param>
        /// <param name="aptLang">Searched supported language.</param>
        /// <returns><code>true</code> if given supported languages contains
        /// supported language, <code>false</code> otherwise.</returns>
        public static bool containsLanguage(int aptLangs, int aptLang)
        {
            // Bitwise test: with mask 55 and code 16, 55 & 16 = 16, so the result is true; with
            // code 8, 55 & 8 = 0, so it is false.
            return ((aptLangs & aptLang) != 0)?true:false;
        }

        /// <summary> 
        /// Check if given supported languages contains specific language.
        /// </summary>
        /// <param name="aptLangs">Supported languages.</param>
        /// <param name="lang">Searched language.</param>
        /// <returns><code>true</code> if given supported languages contains language,
        /// <code>false</code> otherwise.</returns>
        public static bool containsLanguage(int aptLangs, string lang)
        {
            // Converts the name first and then reuses the integer test.
            int aptLang = getAptLanguage(lang);
            return (aptLang != -1) && containsLanguage(aptLangs, aptLang);
        }
    }
}
