/*
 * Turns resource keys into user text. getResource looks the key up through the caller's resource
 * provider and, when the lookup gives null or an empty string, returns the key between exclamation
 * marks, so a missing entry shows as visible text instead of failing. getString returns that text
 * as is; each getFormattedString overload uses it as a java.text.MessageFormat pattern and fills
 * {0}, {1} and onward from its arguments.
 */
using System;
using System.Windows.Forms;
using com.ms.vjsharp.lang;
using java.lang;
using java.text;

namespace Elrevia.Together.XMIExchange.util
{
	public class XMIInterchangeMessages
	{
		private static string getResource(string key)
		{
			string value = global::Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString(key);
			if ((value != null) && (value.Length > 0))
			{
				return value;
			}
			// Example: a key "k" with no resource comes back as "!k!", and formatting then uses
			// that as the pattern.
			return "!" + key + "!";
		}

		public static string getString(string key)
		{
			return getResource(key);
		}

		public static string getFormattedString(string key, object arg)
		{
			string pattern = getResource(key);
			// Null object arguments are swapped for empty strings before formatting, here and in
			// the two-, three- and four-argument overloads.
			if (arg == null)
			{
				arg = "";
			}
			return global::java.text.MessageFormat.format(pattern, new object[] { arg });
		}

		public static string getFormattedString(string key, object arg1, object arg2)
		{
			string pattern = getResource(key);
			if (arg1 == null)
			{
				arg1 = "";
			}
			if (arg2 == null)
			{
				arg2 = "";
			}
			return global::java.text.MessageFormat.format(pattern, new object[] { arg1, arg2 });
		}

		public static string getFormattedString(string key, object arg1, object arg2, object arg3)
		{
			string pattern = getResource(key);
			if (arg1 == null)
			{
				arg1 = "";
			}
			if (arg2 == null)
			{
				arg2 = "";
			}
			if (arg3 == null)
			{
				arg3 = "";
			}
			return global::java.text.MessageFormat.format(pattern, new object[] { arg1, arg2, arg3 });
		}

		public static string getFormattedString(string key, object arg1, object arg2, object arg3, object arg4)
		{
			string pattern = getResource(key);
			if (arg1 == null)
			{
				arg1 = "";
			}
			if (arg2 == null)
			{
				arg2 = "";
			}
			if (arg3 == null)
			{
				arg3 = "";
			}
			if (arg4 == null)
			{
				arg4 = "";
			}
			return global::java.text.MessageFormat.format(pattern, new object[] { arg1, arg2, arg3, arg4 });
		}

		public static string getFormattedString(string key, bool arg)
		{
			string pattern = getResource(key);
			// The bool is wrapped in a java.lang.Boolean so it can sit in the object array
			// MessageFormat expects.
			return global::java.text.MessageFormat.format(pattern, new object[] { new global::java.lang.Boolean(arg) });
		}

		public static string getFormattedString(string key, object[] arg)
		{
			string pattern = getResource(key);
			// The array goes to MessageFormat unchanged, so null elements are not replaced with
			// empty text as in the other overloads.
			return global::java.text.MessageFormat.format(pattern, arg);
		}
	}
}
