/*
 * Central access to the pattern assembly's localized strings, embedded images and license pattern
 * list. Strings come from a resource provider fetched once at type initialization, and the
 * formatted variants insert up to four arguments into the localized template. The license list is
 * fetched on the first IsPatternAllowed call and reused for all later calls.
 */
using System;
using System.Resources;
using System.Drawing;
using System.IO;

using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;

using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.MetaInfo;

using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using static Elrevia.Together.InternalAPI.License.LicenseManagerAccess;

using System.Reflection;

internal class PatternResources
{
	private static IResProvider res = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider();
	private static string BUNDLE_KEY_PREFIX = "";

	//------------------------------------------------------
	//-- Licensing ---------------------------------------
	//------------------------------------------------------
	private static string patternsInLicense;
	/// <summary>
	/// Set even when the license returns null, so a missing list is not requested again.
	/// </summary>
	private static bool checkRegistration = false;

	private PatternResources()
	{
	}

	/// <summary> Loads image by name from resources</summary>
	internal static Image LoadImageResource(string name)
	{
		Assembly assembly = Assembly.GetAssembly(typeof(PatternResources));
		string[] resources = assembly.GetManifestResourceNames();

		foreach (string rname in resources)
		{
			// Matching on "." plus the name ties it to the end of the resource name: "arrow.png"
			// matches "X.Images.arrow.png". The first match that yields a stream wins.
			if (rname.EndsWith("." + name))
			{
                Stream stream = assembly.GetManifestResourceStream(rname);
                if (stream != null) {
                    return Image.FromStream(stream); 
                }
			}
		}
		// A blank 16x16 bitmap is returned when nothing matches, so callers never get null.
		return new Bitmap(16,16);
	}

    /// <remarks>Looks up a localized string by key</remarks>
	private static string GetResourceString(string sKey)
	{
		string result = res.GetString(sKey);
		// The provider's error text gets the key appended, as in "Error loading resource:$abc", so
		// the missing key stays visible. This result skips the prefix.
		if ("Error loading resource".Equals(result))
		{
			return result + ":" + sKey;
		}

		return BUNDLE_KEY_PREFIX + result;
	}

	internal static string GetString(string sKey)
	{
		return GetResourceString(sKey);
	}

	internal static string GetFormattedString(string sKey, string sArg1)
	{
		// string.Format throws FormatException if the template refers to more arguments than are
		// given.
		return BUNDLE_KEY_PREFIX + string.Format(GetResourceString(sKey), sArg1);
	}

	internal static string GetFormattedString(string sKey, string sArg1, string sArg2)
	{
		return BUNDLE_KEY_PREFIX + string.Format(GetResourceString(sKey), sArg1, sArg2);
	}

	internal static string GetFormattedString(string sKey, string sArg1, string sArg2, string sArg3)
	{
		return BUNDLE_KEY_PREFIX + string.Format(GetResourceString(sKey), sArg1, sArg2, sArg3);
	}

	internal static string GetFormattedString(string sKey, string sArg1, string sArg2, string sArg3, string sArg4)
	{
		return BUNDLE_KEY_PREFIX + string.Format(GetResourceString(sKey), sArg1, sArg2, sArg3, sArg4);
	}

	//----------------------------------------
	//--- for license -------------------------
	//----------------------------------------

	internal static bool IsPatternAllowed(string name)
	{
		if (!checkRegistration)
		{
			patternsInLicense = LicenseManager.GetPatternList();
			checkRegistration = true;
		}

		if (patternsInLicense == null)
		{
			return false;
		}

		if (patternsInLicense.Equals("*"))
		{
			return true;
		}

		// Otherwise the list is searched for the name followed by a semicolon: "Observer" is
		// allowed by "Singleton;Observer;".
		return patternsInLicense.IndexOf(name + ";") >= 0;
	}

}
