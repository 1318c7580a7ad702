/*
 * Reversible character escaping with two interchangeable IStringEscaper strategies: one prefixes
 * chosen characters with an escape character, the other writes them as URI %XX hex. UriEscaper's
 * static helpers run a strategy over a whole string; EscapeWithChar and EscapeUri encode, while
 * EscapeChar and Escape decode. SplitEscaped splits on a separator while stepping over escaped
 * characters.
 */
using System;
using System.Collections;
using System.Text;

class CharEscapeStrategy : IStringEscaper
{
	private char mEscape;

	public CharEscapeStrategy(char Escape)
	{
		mEscape = Escape;
	}

	public virtual bool ShouldEscape(char ch, string SpecialChars)
	{
		// The escape character is itself always escaped so decoding stays unambiguous. With escape
		// '!' and specials "/", "a!b/c" encodes as "a!!b!/c".
		return -1 != SpecialChars.IndexOf(ch) || mEscape == ch;
	}

	public virtual string Escape(char ch)
	{
		StringBuilder result = new StringBuilder();
		result.Append(mEscape);
		result.Append(ch);
		return result.ToString();
	}

	public virtual char Unescape(string s, ref int pos)
	{
		// Returns one decoded character and advances pos past it. A trailing escape character with
		// nothing after it yields '\0' and leaves pos at the end.
		if (pos >= s.Length)
			return '\0';
		else if (mEscape != s[pos])
			return s[pos++];
		else if (++pos < s.Length)
			return s[pos++];
		else
			return '\0';
	}
}

class UriHexEscapeStrategy : IStringEscaper
{
	public virtual bool ShouldEscape(char ch, string SpecialChars)
	{
		return -1 != SpecialChars.IndexOf(ch);
	}

	public virtual string Escape(char ch)
	{
		return Uri.HexEscape(ch);
	}

	public virtual char Unescape(string s, ref int pos)
	{
		return Uri.HexUnescape(s, ref pos);
	}
}

class UriEscaper
{
	public static string EscapeWithChar(string s, string specialChars, char escape)
	{
		return EscapeChars(s, specialChars, new CharEscapeStrategy(escape));
	}

	public static string EscapeUri(string s, string specialChars)
	{
		return EscapeChars(s, specialChars, new UriHexEscapeStrategy());
	}

	public static string EscapeChar(string s, char escape)
	{
		return Unescape(s, new CharEscapeStrategy(escape));
	}

	public static string Escape(string s)
	{
		return Unescape(s, new UriHexEscapeStrategy());
	}

	public static string EscapeChars(string s, string specialChars, IStringEscaper escaper)
	{
		// A null set of special characters returns the input unchanged.
		if (specialChars == null)
			return s;

		StringBuilder result = new StringBuilder();
		for (int i = 0; i < s.Length; i++)
		{
			if (!escaper.ShouldEscape(s[i], specialChars))
				result.Append(s[i]);
			else
				result.Append(escaper.Escape(s[i]));
		}
		return result.ToString();
	}

	public static string Unescape(string s, IStringEscaper escaper)
	{
		StringBuilder result = new StringBuilder();
		int pos = 0;
		while (pos < s.Length)
			result.Append(escaper.Unescape(s, ref pos));
		return result.ToString();
	}

	public static string[] SplitEscaped(string s, char separator, char escape, int maxParts)
	{
		if (1 == maxParts)
			return new string[] { s };

		ArrayList parts = new ArrayList();
		int start = 0;
		int pos = 0;
		while (pos < s.Length)
		{
			if (separator == s[pos])
			{
				parts.Add(s.Substring(start, pos - start));
				start = pos = pos + 1;
				// A maxParts of 0 or less means no limit. Otherwise splitting stops after maxParts
				// - 1 separators and the rest becomes the last part, so ("a,b!,c,d", ',', '!', 2)
				// gives "a" and "b!,c,d". The parts are returned still escaped.
				if (maxParts > 0 && maxParts - 1 == parts.Count)
					break;
			}
			else if (escape == s[pos])
				pos += 2;
			else
				pos++;
		}
		parts.Add(s.Substring(start < s.Length ? start : s.Length));
		return (string[])parts.ToArray(typeof(string));
	}
}
