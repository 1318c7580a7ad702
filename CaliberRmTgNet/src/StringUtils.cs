/*
 * Splits and joins strings with a delimiter, semicolon by default; Join can keep only the first
 * copy of repeated items.
 */
using System;
using System.Collections;
using System.Text;

class StringUtils
{
	public StringUtils()
	{
	}

	public static string[] Split(string s)
	{
		return Split(s, ';');
	}

	public static string[] Split(string s, char delim)
	{
		// Entries are not trimmed, and an empty string gives one empty element.
		return s.Split(delim);
	}

	public static string Join(string[] list, bool EliminateDuplicates)
	{
		return Join(list, EliminateDuplicates, ';');
	}

	public static string Join(string[] list, bool EliminateDuplicates, char delim)
	{
		StringBuilder concat = new StringBuilder();
		Hashtable seen = new Hashtable();

		foreach(string s in list)
		{
			// With EliminateDuplicates, {"a","b","a"} gives "a;b"; without it, "a;b;a".
			if(EliminateDuplicates && seen.Contains(s))
			{
				continue;
			}

			// The delimiter only goes between items, so there is none at either end, and an empty
			// list gives "".
			if(concat.Length > 0)
				concat.Append(delim);

			concat.Append(s);
			seen[s] = 1;
		}

		return concat.ToString();
	}
}
