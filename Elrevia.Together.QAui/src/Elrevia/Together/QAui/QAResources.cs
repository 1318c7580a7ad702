/*
 * Fetches localized strings from the resource provider captured when the class is initialized, and
 * puts the static field test in front of each result. The overloads run the resource text through
 * String.Format, so placeholders {0} to {2} take the given arguments, and a placeholder beyond
 * them throws FormatException.
 */
using System;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.QAui
{
	internal class QAResources
	{
		private QAResources() {}

		internal static string GetString(string key) {
			return test + provider.GetString(key);
		}

		internal static string GetString(string key, string p) {
			return test + String.Format(provider.GetString(key), p);
		}

		internal static string GetString(string key, string p1, string p2) {
			return test + String.Format(provider.GetString(key), p1, p2);
		}

		internal static string GetString(string key, string p1, string p2, string p3) {
			return test + String.Format(provider.GetString(key), p1, p2, p3);
		}

		// The accessor must always be the class'es instance.
		// Do not change this value.
		private static IResourceProvider provider = ResourcesAccess.ResManager.CallerResourceProvider();
		private static String test = "";
	}
}
