/*
 * Reads localized text and icons through a resource provider fetched once during type
 * initialization. Each text method puts a fixed prefix in front of the looked-up string. The
 * argument variants first fill the looked-up pattern's placeholders with String.Format.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Resources;

internal class ResourceStrings 
{
	private ResourceStrings ()
	{
	}

	static internal string GetText (string key)
	{
		return resKeyPrefixString + resManagerString.GetString (key);
	}

	static internal string GetTextWith1Arg (string key, string arg1)
	{
		// For example, the pattern "{0} found" with arg1 "3" yields the prefix followed by "3
		// found". A pattern naming a placeholder beyond the supplied arguments makes String.Format
		// throw FormatException.
		return resKeyPrefixString + String.Format (resManagerString.GetString (key), arg1);
	}

	static internal string GetTextWith2Args (string key, string arg1, string arg2)
	{
		return resKeyPrefixString + String.Format (resManagerString.GetString (key), arg1, arg2);
	}

	static internal string GetTextWith3Args (string key, string arg1, string arg2, string arg3)
	{
		return resKeyPrefixString + String.Format (resManagerString.GetString (key), arg1, arg2, arg3);
	}


	static internal Icon GetIcon (string key)
	{
		return resManagerString.GetIcon(key);
	}

	/// <summary>
	/// Both static fields are set during type initialization, before any static method here runs.
	/// </summary>
	private static IResProvider resManagerString = ResourcesAccess.ResManager.CallerResourceProvider ();
	private static string resKeyPrefixString = "";
}
